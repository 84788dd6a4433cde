/*
 * Loops a model's animations in a fixed order. Start finds the child named Root, plays the first
 * name in the list once, then Update plays the next name each time nothing is playing, wrapping
 * after the fifth. A name missing from the Animation is skipped but still uses its turn. The
 * static helper loops one named clip on a given role instead.
 */
using UnityEngine;

public class RoleAnimationMonoHandler : MonoBehaviour 
{
	private GameObject go_anim;

	private Animation anim;

	private int index = 0;

	private string[] anims = new string[]{"leisure","win","run","attack01","attack02"};

	void Start()
	{
		if(transform.FindChild("Root") != null )
		{
			go_anim = transform.FindChild ("Root").gameObject;

			anim = go_anim.GetComponent<Animation> ();
			string t = anims[index];
			if(anim[t] != null)
			{
                anim[t].wrapMode = WrapMode.Once;
				anim.Play(t);
			}

			index ++;
		}
	}

	void Update()
	{
		if(anim != null)
		{
			if( !anim.isPlaying)
			{
				string t = anims[index];
                if (anim[t] != null)
				{
                    anim[t].wrapMode = WrapMode.Once;
					anim.Play(t);
				}

				index ++;

				if(index >4)
					index =0;
			}
		}
	}

	public static void PlayRoleAnim3D(GameObject roleGo, string animName)
	{
		if(roleGo == null) return;

		Animation anim = roleGo.transform.FindChild ("Root").GetComponentInChildren(typeof(Animation)) as Animation;
		if (null == anim)
		{
			return;
		}
		AnimationState A_state=anim[animName];
		A_state.wrapMode=WrapMode.Loop;
		anim.Play(animName);
    }
}
