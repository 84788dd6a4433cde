using UnityEngine;

public class launch : MonoBehaviour {
	const int appID = 0;
	const string appKey = "YOUR_APP_KEY";
	// Use this for initialization
	void Start () {
		// Runs once, when this object is first enabled, before its first frame.
		Partytrack.start (appID, appKey);
	}
	
	// Update is called once per frame
	void Update () {
	}
}
