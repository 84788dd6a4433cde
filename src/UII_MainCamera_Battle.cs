using UnityEngine;

/// <summary>
/// Holds scene references assigned in the inspector. Start and Update are empty and do nothing.
/// </summary>
public class UII_MainCamera_Battle : MonoBehaviour
{
    public GameObject mainCamera;

    public GameObject darkBg;

	// Use this for initialization
	void Start () 
    {		
	}
	
	// Update is called once per frame
	void Update () 
    {		
	}
}
