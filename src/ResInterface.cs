/*
 * Keeps a list of GameObjects and finds one by name, optionally switching it on or off; ActiveGo
 * builds on GetGo's search.
 */
using UnityEngine;
using System.Collections.Generic;

public class ResInterface : MonoBehaviour
{
	public string name = string.Empty;
	public List<GameObject> items = new List<GameObject>();
	
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

	/// <summary>
	/// Scans items in order and returns the first object whose name matches, or null when none
	/// does.
	/// </summary>
	public GameObject GetGo(string name)
	{
		GameObject go = null;
		int count = items.Count;

		for(int i=0; i<count; ++i)
		{
			if(items[i].name == name)
			{
				go = items[i];
				break;
			}
		}

		return go;
	}

	public GameObject ActiveGo(string name, bool enable = true)
	{
		GameObject go = GetGo(name);
		// SetActive is called only when the requested state differs from activeSelf; a missing
		// name just returns null.
		if( (null != go) && (go.activeSelf != enable) )
		{	// 若此控件有效，且变化的enable(activeSelf)效果与通过传入enable使其生效的效果不一样，才会变动和修改go.activeSelf
			go.SetActive(enable); 
		}
		return go;
	}
}
