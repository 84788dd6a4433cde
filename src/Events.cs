/*
 * Saves a password through IOSKeyChain under a fixed service name, keyed by the username typed in
 * the UI, and reads it back into the console text.
 */
using UnityEngine;
using UnityEngine.UI;

public class Events : MonoBehaviour {
	
	const string SERVICE_NAME = "IosKeyChainTest";
	private Text m_username;
	private Text m_password;
	private Text m_console;
	
	/// <summary>
	/// The button handlers depend on these lookups by scene object name having run first.
	/// </summary>
	void Start(){
		m_username = GameObject.Find("UserInput").GetComponent<Text>();
		m_password = GameObject.Find("PassInput").GetComponent<Text>();
		m_console = GameObject.Find("Console").GetComponent<Text>();
	}
	
	void Update() {
	}
	
	public void SaveButtonClicked()
	{
		Debug.Log("Save event - Username: " + m_username.text);

		if( !IOSKeyChain.Set(SERVICE_NAME, m_username.text, m_password.text) )
		{
			Debug.LogError(IOSKeyChain.LastError);
		}		
	}

	public void ReadButtonClicked()
	{
		string username = m_username.text;
		string password = string.Empty;
		
		password = IOSKeyChain.Get(SERVICE_NAME, username);
		
		// An empty result counts as failure, so the console keeps its old text.
		if( password == string.Empty )
		{
			Debug.LogError(IOSKeyChain.LastError);
		}
		else
		{
			m_console.text = "Username: " + username +", Password: " + password;
		}			
	}
}
