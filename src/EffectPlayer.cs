using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Effects and sounds of one animation clip, by index: Play(i) puts effects[i] at hangPoints[i]
/// (scaled by offsetScale[i]), PlayAudio(i) plays audios[i] where the object is. With
/// playWithIgnoreEffect false an effect is played only while effects are switched on.
/// </summary>
public class EffectPlayer : MonoBehaviour
{
    public AnimationClip clip;
    public List<GameObject> effects = new List<GameObject>();
    public List<Transform> hangPoints = new List<Transform>();
    public List<Vector3> offsetScale = new List<Vector3>();
    public List<AudioClip> audios = new List<AudioClip>();

    public void Play(int index, bool playWithIgnoreEffect)
    {
        if (index < 0 || index >= effects.Count || null == effects[index])
        {
            return;
        }
        if (!playWithIgnoreEffect && !Welvavex.Logic.EffectPlayCenter.GetInstance().toggleEffect)
        {
            return;
        }
        Transform hang = index < hangPoints.Count && null != hangPoints[index] ? hangPoints[index] : transform;
        GameObject go = Object.Instantiate(effects[index]) as GameObject;
        if (null == go)
        {
            return;
        }
        go.transform.parent = hang;
        go.transform.localPosition = Vector3.zero;
        if (index < offsetScale.Count)
        {
            go.transform.localScale = offsetScale[index];
        }
    }

    public void PlayAudio(int index, bool playWithIgnoreEffect)
    {
        if (index < 0 || index >= audios.Count || null == audios[index])
        {
            return;
        }
        AudioSource.PlayClipAtPoint(audios[index], transform.position);
    }
}
