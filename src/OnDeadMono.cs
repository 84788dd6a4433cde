/*
 * Plays the AnimEventItem components found on animEventItemGo one after another, in the order of
 * each item's index field. InitEventItem gathers them into animItemDic keyed by index and rewinds
 * curIndex. StartShow enables them and then plays at once, or lets Update play after startDelay
 * seconds. ShowTime plays the item at curIndex, advances the index and hooks ReFreshItem as that
 * item's end callback so the next index can follow. A missing index ends the run and, with
 * autoRepeat, gathers the items again; OnDestroy and OnDespawned clear all state.
 */
using UnityEngine;
using System.Collections.Generic;
using ZensaRix.Util;

[RequireComponent(typeof(AnimEventItem))]
public class OnDeadMono : MonoBehaviour {
    public bool autoStart;
    public bool autoRepeat;
    public GameObject animEventItemGo;
    public float startDelay;
    [HideInInspector]
    public EAnimNameType playType;
    /// <summary>
    /// Set true only by an InitEventItem that found items, and cleared by End, OnDestroy or an init
    /// that found none; ShowTime and Update do nothing while it is false.
    /// </summary>
    private bool hasItem;
    private float startTime;
    private bool delayStart;
    /// <summary>
    /// Index of the next item ShowTime will play; it is public and gets set back to 0 from outside
    /// to replay from the first item.
    /// </summary>
    public int curIndex;
    public float endDelay = 1f;
    
    private Dictionary<int, AnimEventItem> animItemDic = new Dictionary<int, AnimEventItem>();
    [HideInInspector]
    public EOtherGoType otherGoType = EOtherGoType.ePlayerHero;

    void Start() {
        if(null == animItemDic || 0 >= animItemDic.Count)
        {
            InitEventItem();
        }
    }

    void Update() {
        if (!delayStart || !hasItem)
        {
            return;
        }

        // Waits until startDelay seconds have passed since StartShow stored startTime, then plays
        // once and clears the delay flag so later frames return early.
        if (startTime + startDelay > Time.time)
        {
            return;
        }

        ShowTime();
        StartDelay_End();
    }
    /// <summary>
    /// 开始延迟初始化,
    /// </summary>
    private void StartDelay_End()
    {
        delayStart = false;
        startTime = 0f;
    }

    public void StartShow()
    {
        if (null == animItemDic || 0 >= animItemDic.Count)
        {
            InitEventItem();
        }

        foreach (KeyValuePair<int, AnimEventItem> kvp in animItemDic)
        {
            if (null == kvp.Value)
            {
                continue;
            }
            kvp.Value.enabled = true;
        }

        if (0 < startDelay)
        {
            startTime = Time.time;
            delayStart = true;
        }
        else
        {
            ShowTime();
        }
    }

    void End()
    {
        hasItem = false;
        delayStart = false;
    }

    void ShowTime()
    {
        if (!hasItem)
        {
            return;
        }
       
        if (animItemDic.ContainsKey(curIndex))
        {
            AnimEventItem item = animItemDic[curIndex];
            // With indices 0, 1 and 2 and curIndex 1, Count is 3, so the callback is set; after
            // item 2 plays, curIndex is 3, no key matches, and the else branch ends the run.
            if (curIndex < animItemDic.Count)
            {
                item.onEndCb = ReFreshItem;
            }
            item.playType = playType;
            item.otherGoType = otherGoType;
            ++curIndex;
            
            item.ShowTime(true);
        }
        else
        {
            End();
            if (autoRepeat)
            {
                InitEventItem();
            }
        }
    }

    void OnDestroy()
    {
        hasItem = false;
        startTime = 0f;
        delayStart = false;
        curIndex = 0;
        animItemDic = new Dictionary<int, AnimEventItem>();
    }

    void OnDespawned()
    {
        OnDestroy();
    }

    void ReFreshItem()
    {
        ShowTime();
    }

    public void InitEventItem()
    {
        hasItem = false;
        if(null == animEventItemGo)
        {
            return;
        }

        Component[] items = animEventItemGo.GetComponents(typeof(AnimEventItem));
        if (null == items || 0 >= items.Length)
        {
            return;
        }

        if (null == animItemDic)
        {
            animItemDic = new Dictionary<int, AnimEventItem>();
        }

        AnimEventItem tt = null;
        foreach (Component c in items)
        {
            if(null == c)
            {
                continue;
            }

            tt = (AnimEventItem)c;
            if (null == tt)
            {
                continue;
            }

            // When two components share an index, the last one found wins; entries left from
            // earlier calls stay in the dictionary unless an index overwrites them.
            if (!animItemDic.ContainsKey(tt.index))
            {
                animItemDic.Add(tt.index, tt);
            }
            else
            {
                animItemDic[tt.index] = tt;
            }
        }

        curIndex = 0;
        hasItem = true;
        if (autoStart)
        {
            StartShow();
        }
    }
}
