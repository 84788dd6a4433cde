/*
 * Alternates two animations on the Animation of the child named Root. Start only caches that
 * component, so playback begins on the first Update where nothing is playing; each idle frame
 * plays the next name once and wraps after the second. The static helper loops one named clip on a
 * given role instead.
 */
using UnityEngine;

public class RoleCasualAnimationMonoHandler : MonoBehaviour 
{
	private GameObject go_anim;

	private Animation anim;

	private int index = 0;

	private string[] anims = new string[]{"leisure","run"};

	void Start()
	{
        if (transform.FindChild("Root") != null)
		{
			go_anim = transform.FindChild ("Root").gameObject;

			anim = go_anim.GetComponent<Animation> ();
		}
	}

	void Update()
	{
		if(anim != null)
		{
			if( !anim.isPlaying)
			{
				string t = anims[index];
				if(anim[t] != null)
				{
					anim[t].wrapMode = WrapMode.Once;
					anim.Play(t);
				}
				
				index ++;
				
				if(index >1)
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
