/*
 * Spawns a prefab as a scene effect once it has loaded asynchronously. load stores the position,
 * rotation and optional callback, parks the instance in a static list and asks IResFact to call
 * OnLoadFinished by name. OnLoadFinished unparks it, then instantiates and places the asset. Any
 * NcAutoDestruct on the clone gets the asset reference plus ReleaseSceneEffectAsset for later
 * release, and the clone is then passed to the callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using ZensaRix.Res;
using ZensaRix.Util;

public class LoadAsyncEffect
{
    private Void_GameObject loadFinishedCB = null;
    private Vector3 fixedPos;
    private Quaternion goRotation;

    public LoadAsyncEffect()
    {
    }

    /// <summary>
    /// Holds each loader while its load is pending; OnLoadFinished removes one entry per
    /// completion.
    /// </summary>
    static private List<LoadAsyncEffect> loadHolder = new List<LoadAsyncEffect>();

    public void load(string prefabName, Vector3 pos, Quaternion rotation, Void_GameObject cb = null)
    {
        loadHolder.Add(this);
        loadFinishedCB = cb;
        fixedPos = pos;
        goRotation = rotation;
        // The callback is named by string, so renaming OnLoadFinished must also update this
        // argument.
        IResFact.Inst().LoadAssetAsync(prefabName, this, "OnLoadFinished", true);
    }

    private void OnLoadFinished(string path, AssetRef assRef)
    {
        if (loadHolder.Contains(this))
        {
            loadHolder.Remove(this);
        }

        if (assRef == null || assRef.Asset == null)
        {
            return;
        }

        GameObject go = UnityEngine.GameObject.Instantiate(assRef.Asset) as GameObject;
        if (go != null)
        { 
            go.transform.position = fixedPos;
            // An identity rotation leaves the prefab's own rotation in place.
            if(Quaternion.identity != goRotation)
            {
                go.transform.localRotation = goRotation;
            }
        }

        if ("Effect/Text_enemy_Debuff_yuanjun" == path)
        {             
              NGUITools.SetLayer(go, 17); 
        }
        NcAutoDestruct com = go.GetComponent(typeof(NcAutoDestruct)) as NcAutoDestruct;
        if(null != com)
        {
            com.SetReleaseInfo(assRef, this.ReleaseSceneEffectAsset);
        }

        if (loadFinishedCB != null)
        {
            loadFinishedCB(go);
        }
    }

    private void ReleaseSceneEffectAsset(object aAssetRef)
    {
        AssetRef assRef = (AssetRef)aAssetRef;
        if (assRef != null)
        {
            assRef.Release();
        }
    }
}
