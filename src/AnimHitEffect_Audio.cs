/*
 * Plays hit feedback on a struck target. Each effect prefab is taken from the shared object pool
 * and placed at a child hit point found by a path under the target. Each audio clip is played
 * once, and the attached animation is started.
 */
using System.Collections.Generic;
using UnityEngine;
using Welvavex.GameLib.General.GoPool;
using Welvavex.Logic.Audio.Mgr;

/// <summary>
/// 命中被击者后 表现各种特效 
/// </summary>
public class AnimHitEffect_Audio : MonoBehaviour {

    // 被击者上部位路径
    [HideInInspector]
    public string hitPath = "Root/Bip01/Bip01 Pelvis/Bip01 Spine";

    // 被击者上粒子特效
    public List<GameObject> effects = new List<GameObject>();

    // 被击者音效
    public List<AudioClip> audios = new List<AudioClip>();

    // 被击者上动画
    public Animation anim = new Animation();

    public void Play(GameObject targetGo)
    {
        //粒子特效
        if (null != effects)
        {
            GameObject go = null;
            for (int i = 0, count = effects.Count; i < count; i++)
            {
                go = effects[i];
                if (null != go)
                {
                    // Pool entries are keyed by the prefab's name, so two prefabs with the same
                    // name share one entry. A missing entry gets one instantiated copy before the
                    // spawn call.
                    bool isIn = GoPoolFactory.GetPool().IsInPool(go.name);
                    if (!isIn)
                    {
                        GameObject goToPool = Instantiate(go) as GameObject;
                        GoPoolFactory.GetPool().AddToPool(go.name, goToPool, 5, true);
                    }
                    go = GoPoolFactory.GetPool().Spawn(go.name) as GameObject;
                    if (null != go && null != targetGo)
                    {
                        Transform target = GetBeHitPoint(targetGo);
                        // When the hit path does not resolve to a child of the target, the effect
                        // is placed at the target's root position instead.
                        go.transform.position = (null == target) ? targetGo.transform.position : target.position;
                    }
                }
            }
        }
        //音效
        if (null != audios)
        {
            for (int i = 0, count = audios.Count; i < count; i++)
            {
                // The sound switch is checked for each clip, so no clip plays while it is set.
                if (!SoundMgr.CLOSE_SOUND)
                {
                    AudioSource.PlayClipAtPoint(audios[i], Vector3.zero, 0.4f);  //音频固定位置db衰减中
                }
            }
        }
        //动画
        if (null != anim)
        { 
            anim.Play();
        }
    }

    /// <summary>
    /// 获取被击者上挂点
    /// </summary>
    /// <returns></returns>
    public Transform GetBeHitPoint(GameObject go)
    {
        if (null == go) return null;
        return go.transform.FindChild(hitPath);
    }
}
