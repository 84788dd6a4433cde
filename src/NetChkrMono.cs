/*
 * Holds the latest network type code passed in as a string to CheckNet; a message that cannot be
 * parsed sets it to 0.
 */
using UnityEngine;
using ZensaRix.Util;

public class NetChkrMono : MonoBehaviour 
{
    private int _netType;
    public int netType
    {
        get { return _netType; }
    }

    void Start()
    {

    }

    void Update()
    {

    }
	
	// 会被Android的java层调用，用于监听net改变
    public void CheckNet(string message)
    {
        int.TryParse(message, out _netType);
    }
}
