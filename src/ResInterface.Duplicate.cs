/*
 * Holds a list of GameObjects assigned to the component and looks them up by object name, so
 * callers can fetch one or toggle it.
 */
using UnityEngine;
using System.Collections.Generic;

public class ResInterface : MonoBehaviour {

    public string name = string.Empty;
    public List<GameObject> items = new List<GameObject>(); 

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public GameObject GetGo(string name)
    {
        GameObject theGo = null;
        // A linear scan that returns the first match. Duplicate names resolve to the earliest
        // entry, and no match yields null.
        for (int i = 0, imax = items.Count; i < imax; ++i )
        {
            if (items[i].name == name)
            {
                theGo = items[i];
                break;
            }
        }

        return theGo;
    }

    public GameObject ActiveGo(string name, bool enable = true)
    {
        GameObject theGo = GetGo(name);
        // Skips SetActive when the object is already in the requested state. A missing name
        // returns null and changes nothing.
        if (null != theGo && theGo.activeSelf != enable)
        {
            theGo.SetActive(enable);
        }

        return theGo;
    }

}
