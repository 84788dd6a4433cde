// Stand-in for FXMaker's NcAutoDestruct (IGSoft's effect tool for Unity, as this project's version is called): the object destroys itself m_fLifeTime seconds (game time) after it is enabled, first calling ncEffectCB and the release callback.
using System;
using UnityEngine;

public class NcAutoDestruct : MonoBehaviour
{
    public float m_fLifeTime;           // seconds; 0 = never
    public float m_PerformLifeTime;
    public Action<NcAutoDestruct> ncEffectCB;

    object mReleaseInfo;
    Action<object> mReleaseCB;
    float mTime;

    // releaseCB(info) runs when the object destroys itself.
    public void SetReleaseInfo(object info, Action<object> releaseCB)
    {
        mReleaseInfo = info;
        mReleaseCB = releaseCB;
    }

    void OnEnable() { mTime = 0f; }

    void Update()
    {
        if (m_fLifeTime <= 0f) return;
        mTime += Time.deltaTime;
        if (mTime < m_fLifeTime) return;
        m_fLifeTime = 0f;
        if (ncEffectCB != null) ncEffectCB(this);
        Action<object> cb = mReleaseCB;
        mReleaseCB = null;
        if (cb != null) cb(mReleaseInfo);
        Destroy(gameObject);
    }
}
