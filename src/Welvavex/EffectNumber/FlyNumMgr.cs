/*
 * Routes floating-number requests to per-anchor queues. FlyNumParam carries one request. FlyNumMgr
 * is a lazily created singleton whose GetInstance also builds a host GameObject with a
 * FlyNumMgrMono for requests without an anchor and initialises FlyNumPool. Fly attaches or reuses
 * a FlyNumMgrMono on the anchor so each anchor paces its own numbers, and it records every mono it
 * uses. Release clears those monos, releases the pool and destroys the host.
 */
using Welvavex.EffectNumber;
using UnityEngine;
using System.Collections.Generic;
using ZensaRix.Util;

public class FlyNumParam
{
    public string numStr = "0";
    public EFlyType flyType;
    public GameObject locGo;
    /// <summary>
    /// Used as the spawn position only when locGo is null; FlyNumMgrMono.Fly overwrites it with the
    /// position of locGo otherwise.
    /// </summary>
    public Vector3 locGoPos = Vector3.zero;
    public Vector3 aCourse = Vector3.zero;

    public EShowNumType showNumType;

    //强制播放
    public bool imme = true;

    //飘字受颜色衰减效果
    public bool isRestrain = false;

    public FlyNumParam()
    {

    }

    public FlyNumParam(string aNumStr, EFlyType aFlyType,
        GameObject aLocGo, Vector3 aLocGoPos, Vector3 aCourse,EShowNumType aShowNumType, bool aImme = true)
    {
        numStr = aNumStr;
        flyType = aFlyType;
        locGo = aLocGo;
        locGoPos = aLocGoPos;
        showNumType = aShowNumType;
        imme = aImme;
    }
}

namespace Welvavex.EffectNumber
{
    public class FlyNumMgr
    {
        private static FlyNumMgr instance = null;
        private List<FlyNumMgrMono> flyMonos = new List<FlyNumMgrMono>();
        private static FlyNumMgrMono onlyPosMono;
        private FlyNumMgr() { }

        public static FlyNumMgr GetInstance()
        {
            if (instance == null)
            {
                instance = new FlyNumMgr();
                GameObject hostGo = new GameObject("FlyNumMgrHost");

                onlyPosMono = hostGo.AddComponent(typeof(FlyNumMgrMono)) as FlyNumMgrMono;
                FlyNumPool.GetInstance();
            }
            return instance;
        }

        public void Fly(FlyNumParam param)
        {
            if (param == null)
            {
                return;
            }

            FlyNumMgrMono fMono = null;
            // Adding the component on first use means later requests for the same anchor join its
            // existing queue.
            if (null != param.locGo)
            {
                fMono = param.locGo.GetComponent(typeof(FlyNumMgrMono)) as FlyNumMgrMono;
                if (null == fMono)
                {
                    fMono = param.locGo.AddComponent(typeof(FlyNumMgrMono)) as FlyNumMgrMono;
                }
            }
            else
            {
                fMono = onlyPosMono;
            }

            if (null == fMono)
            {
                Logger.LogWarning("FlyNumMgr mono is Null!");
                return;
            }

            fMono.Fly(param);

            if (!flyMonos.Contains(fMono))
            {
                flyMonos.Add(fMono);
            }
        }
        public void Release()
        {
            if (null != flyMonos && 0 < flyMonos.Count)
            {
                for (int i = 0,max= flyMonos.Count; i < max; ++i )
                {
                    // Monos on anchors that were destroyed compare equal to null under Unity's
                    // overloaded operator and are skipped.
                    if( null == flyMonos[i])
                    {
                        continue;
                    }
                    flyMonos[i].Clear();
                }
                flyMonos.Clear();
            }
            FlyNumPool.GetInstance().Release();
            if (null != onlyPosMono && null != onlyPosMono.gameObject)
            {
                GameObject.Destroy(onlyPosMono.gameObject);
            }
            // With instance null, the next GetInstance builds a fresh host and sets up the pool
            // again.
            instance = null;
        }
    }
}
