/*
 * Queues floating numbers for one anchor and releases them at a fixed pace. Fly takes a pooled
 * object at the anchor position, configures and hides it, then either plays it at once when imme
 * is set or appends it to fnList. Update plays the head of fnList every tempTimeMax seconds until
 * the list is empty.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Welvavex.EffectNumber;
using ZensaRix.Util;

public class FlyNumMgrMono : MonoBehaviour
{
    private List<FlyNum_Anim> fnList = new List<FlyNum_Anim>();
    private float tempTime = 0;
    private float tempTimeMax = 0.2f;

    private bool beginFly = false;

    void Update()
    {
        if (beginFly)
        {
            if (null != fnList && 0 < fnList.Count)
            {
                if (tempTime >= tempTimeMax)
                {
                    tempTime = 0;
                }
                // tempTime is exactly 0 after a reset or a fresh start, so the first queued entry
                // plays on the next Update and later ones every 0.2 s, or 0.5 s after Clear.
                if (tempTime == 0)
                {
                    fnList[0].Fly();
                    fnList.RemoveAt(0);
                }
                tempTime += Time.deltaTime;
            }
            else
            {
                beginFly = false;
                tempTime = 0;
            }
        }
    }

    void OnDestroy()
    {
        if (null != fnList)
        {
            // Entries still queued never flew, so each is passed to FlyNumPool.Remove here.
            foreach (FlyNum_Anim tempF in fnList)
            {
                FlyNumPool.GetInstance().Remove(tempF.transform);
            }
            fnList.Clear();
        }
    }

    public void Fly(FlyNumParam param)
    {
        if (param == null)
        {
            return;
        }

        //以locGo 的位置为原点 为标准位置
        if (null != param.locGo)
        {
            param.locGoPos = param.locGo.transform.position;
        }


        GameObject tempGo = FlyNumPool.GetInstance().GetPlayGo(param.locGoPos);
        if (null == tempGo)
        {
            return;
        }

        FlyNum_Anim fNG = tempGo.GetComponent(typeof(FlyNum_Anim)) as FlyNum_Anim;
        fNG.SetFlyInfo(param);
        // OnAnimOverCb, which passes a transform to FlyNumPool.Remove, is registered as the
        // entry's end callback.
        fNG.onAnimOverCb = new FlyNum_Anim.OnAnimOverCb(OnAnimOverCb);
        tempGo.SetActive(false);
        if ( param.imme )
        {
            fNG.Fly();
        }
        else
        {
            fnList.Add(fNG);
        }
        beginFly = true;
    }

    public void Clear()
    {
        fnList = new List<FlyNum_Anim>();
        tempTime = 0;
        tempTimeMax = 0.5f;
        beginFly = false;
    }

    public void OnAnimOverCb(Transform flyTran)
    {
        FlyNumPool.GetInstance().Remove(flyTran);
    }
}
