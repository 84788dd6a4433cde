/*
 * Holds a loaded asset reference for as long as this object lives. When destroyed, it destroys the
 * star objects kept in starGoDic and releases that reference.
 */
using System.Collections.Generic;
using UnityEngine;
using Welvavex.Logic.Role;
using ZensaRix.Util;
using ZensaRix.Res;
using Welvavex.Logic.UI.Frame;

public class UIButtonWantBeClicked : MonoBehaviour 
{
    public const int TWPlay = 4097;
    public const int TWBack = 4098;
    public const int TWReset = 4099;

    public GameObject[] skillBtnGo;
    AssetRef asset = null;
    Dictionary<string, GameObject> starGoDic = new Dictionary<string, GameObject>();
	// Use this for initialization
	void Start () 
    {
	    
	}

    /// <summary>
    /// 如果找不到ASSETREF回来会报错空引用！
    /// </summary>
    /// <param name="name"></param>
    /// <param name="_asset"></param>
    public void OnObjLoadFinished(string name, AssetRef _asset)
    {
        // Takes a reference on the delivered asset, which Destroy releases when this object goes
        // away.
        asset = _asset;
        asset.AddRef();
    }

    private void OnDestroy()
    {
        Destroy();
    }

    //画面销毁 防止星星出现下一次
    private void Destroy()
    {
        List<GameObject> temp = new List<GameObject>();//注意缓冲
        foreach (GameObject obj in starGoDic.Values)
        {
            temp.Add(obj);
        }
        starGoDic.Clear();
        for (int i = 0; i < temp.Count; i++)
        {
            if (null != temp[i])
            {
                GameObject.Destroy(temp[i]);
            }
            // Removing at i and stepping back keeps reading index 0, so the temporary list is
            // emptied as it is processed.
            temp.RemoveAt(i--);
        }
        // There is nothing to release if no load has finished.
        if (null != asset)
            asset.Release();
    }
}
