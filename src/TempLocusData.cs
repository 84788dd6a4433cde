/*
 * Holds the arguments of one TempFollowSpline call that was queued while another path ran, so
 * StartNextRotateAndMoveLocus can replay it later.
 */
using UnityEngine;

/// <summary>
/// 存储临时旋转和移动参数的数据
/// </summary>
public class TempLocusData
{
    /// <summary>
    /// Queue key taken from curRotateAndMoveDicIndex. The lowest id is replayed first.
    /// </summary>
    public int id;
    public GameObject beginGo;
    public GameObject viewTargetGo;
    public GameObject moveTargetGo;
    /// <summary>
    /// When a queued request is replayed no path is running, so this flag no longer changes
    /// anything.
    /// </summary>
    public bool interruptCur;
    /// <summary>
    /// A key missing from MSplineRootDic leaves a path made of only beginGo and moveTargetGo, timed
    /// by duration.
    /// </summary>
    public string key;
    public bool lookAtViewTarget;
    public float duration;
    public bool followMove;
    public SplineController.OnLocusEnd onLocusEndCb;

    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="aId"></param>
    /// <param name="aBeginGo"></param>
    /// <param name="aViewTargetGo"></param>
    /// <param name="_moveTargetGo"></param>
    /// <param name="aInterruptCur"></param>
    /// <param name="aKey"></param>
    /// <param name="aLookAtViewTarget"></param>
    /// <param name="aDuration"></param>
    /// <param name="aFollowMove"></param>
    /// <param name="aOnLocusEndCb"></param>
    public TempLocusData(int aId,GameObject aBeginGo, GameObject aViewTargetGo, GameObject _moveTargetGo, bool aInterruptCur, string aKey, bool aLookAtViewTarget, float aDuration, bool aFollowMove, SplineController.OnLocusEnd aOnLocusEndCb)
    {
        this.id = aId;
        this.beginGo = aBeginGo;
        this.moveTargetGo = _moveTargetGo;
        this.viewTargetGo = aViewTargetGo;
        this.interruptCur = aInterruptCur;
        this.key = aKey;
        this.lookAtViewTarget = aLookAtViewTarget;
        this.duration = aDuration;
        this.followMove = aFollowMove;
        this.onLocusEndCb = aOnLocusEndCb;
    }

}
