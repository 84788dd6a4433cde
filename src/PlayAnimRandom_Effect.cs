/*
 * Holds a list of clips and returns one chosen uniformly at random; the integer Range excludes its
 * upper bound, so the index stays inside a non-empty list.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayAnimRandom_Effect : MonoBehaviour
{

	public float PlayTime;

	public List<AnimationClip> Animations = new List<AnimationClip>();
	public AnimationClip RandomAnimation()
	{
        int index = UnityEngine.Random.Range( 0, Animations.Count );
		return Animations[index];
	}

}
