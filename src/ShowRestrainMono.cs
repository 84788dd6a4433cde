/*
 * Drives a per-frame step sequence for a legion's restrain display. Create resets the step counter
 * and runs the first step at once, and Update then advances one step whenever the accumulated time
 * has reached the current wait. Each step from 1 to 4 calls ShutDown, which destroys and clears
 * every tracked effect object, and step 4 also halts the sequence. Awake decides once whether the
 * sequence may run at all.
 */
using UnityEngine;

using System.Collections.Generic;

/// <summary>
/// 展示军团克制
/// 脚本挂载军团GameObject 即是第一个子GameObject
/// </summary>
public class ShowRestrainMono : MonoBehaviour {
    
    /// <summary>
    /// 效果1
    /// </summary>
    public GameObject effect1;

    /// <summary>
    /// 效果2
    /// </summary>
    public GameObject effect2;

    /// <summary>
    /// 效果3
    /// </summary>
    public GameObject effect3;

    /// <summary>
    /// 延迟启动时间轴
    /// </summary>
    public float[] delayTimes;

    /// <summary>
    /// 上次播放时间
    /// </summary>
    private float curTime;

    /// <summary>
    /// 当前需要等待时间
    /// </summary>
    private float curDelayTime;

    /// <summary>
    /// 是否可用
    /// </summary>
    private bool useEnable;

    /// <summary>
    /// 播放时间线
    /// </summary>
    private List<GameObject> effectGoList = new List<GameObject>();

    /// <summary>
    /// 获取第几个物效果层次了
    /// </summary>
    private int curIndex = 1;

    /// <summary>
    /// Set by Create and cleared by ShutDown or by step 4; together with useEnable it gates the
    /// stepping in Update.
    /// </summary>
    private bool start;

	void Awake()
    {
        useEnable = false;
        // Only a delayTimes array of exactly three entries enables the sequence; apart from this,
        // useEnable is changed only by ShutDown, which only clears it.
        if (delayTimes == null || delayTimes.Length != 3)
        {
            useEnable = false;
        }
        else
        {
            useEnable = true;
        }

    }
	void Start () { }
	void Update () {
        if (useEnable && start)
        {
            // While curDelayTime is still at its initial zero this holds on every frame, so steps
            // 2, 3 and 4 follow on three consecutive frames after Create.
            if (curTime >= curDelayTime)
            {
                FreshEvent();
            }
            else
            {
                curTime += UnityEngine.Time.deltaTime;
            }
        }
	}
    /// <summary>
    /// create
    /// </summary>
    public void Create()
    {
        // Zero because FreshEvent increments before executing, so the first step run here is 1.
        curIndex = 0;
        curTime = 0;
        start = true;
        FreshEvent();
    }
    /// <summary>
    /// delete
    /// </summary>
    public void ShutDown()
    {
        // An empty list returns before start and useEnable are cleared, so the sequence keeps
        // running.
        if (null == effectGoList
            || 0 >= effectGoList.Count)
        {
            return;
        }
        // Destroys from a copy of the list and then clears the original; after this useEnable
        // stays false, so Update no longer advances for the rest of this component's life.
        List<GameObject> deleteList = effectGoList.GetRange(0, effectGoList.Count);
        for (int i = 0, c = effectGoList.Count; i < c; i++ )
        {
            GameObject.Destroy(deleteList[i]);
        }
        effectGoList.Clear();
        useEnable = false;
        start = false;

    }
    private void FreshEvent()
    {
        curIndex++;
        ExecuteEvent(curIndex);
    }
    private void ExecuteEvent(int index)
    {
        GameObject effect = null;
        switch (index)
        {
            case 1:
                ShutDown();
                return;
            case 2:
                ShutDown();
                return;
            case 3:
                ShutDown();
                return;
            // The last step clears start even when ShutDown returned early on an empty list, which
            // ends the stepping in Update.
            case 4:
                ShutDown();
                start = false;
                return;
        }
        effectGoList.Add(effect);
        curTime = 0;
        curDelayTime = delayTimes[index - 1];
        if (0 > curDelayTime || Mathf.Approximately(curDelayTime, 0.0f))
        {
            FreshEvent();
        }
    }
}
