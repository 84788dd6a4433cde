using UnityEngine;
using Welvavex.Logic.Stage;
using Welvavex.Logic.UData;

namespace Welvavex.Logic.Skill
{
	/// <summary>
	/// 摄像机动画: plays a named clip on a camera object's Animation. Play(go, ...) answers an id
	/// of the play (-1 when there is nothing to play); Play(type, ...) plays on the battle camera
	/// and answers how long it runs, in milliseconds.
	/// </summary>
	public class CameraAnimMgr
	{
		public const int DefaultAnimTime = 1000;
		private static CameraAnimMgr instance = null;
		private int lastAnimId = 0;

		public static CameraAnimMgr GetInstance()
		{
			if (null == instance)
			{
				instance = new CameraAnimMgr();
			}
			return instance;
		}

		public int Play(GameObject go, string animName)
		{
			Animation anim = GetAnimation(go);
			if (null == anim)
			{
				return -1;
			}
			anim.Play(animName);
			return ++lastAnimId;
		}

		public int Play(CameraAnimType type, string animName, string clipName, Vector3 pos)
		{
			StageBase stage = StageMgr.Inst().GetCurStage();
			GameObject camRoot = null == stage ? null : stage.GetMainCameraRootGo();
			Animation anim = GetAnimation(camRoot);
			if (null == anim)
			{
				return DefaultAnimTime;
			}
			string name = string.IsNullOrEmpty(clipName) ? animName : clipName;
			anim.Play(name);
			AnimationState animState = anim[name];
			return null == animState ? DefaultAnimTime : (int)(animState.length * 1000);
		}

		private static Animation GetAnimation(GameObject go)
		{
			if (null == go)
			{
				return null;
			}
			return go.GetComponentInChildren(typeof(Animation)) as Animation;
		}
	}
}
