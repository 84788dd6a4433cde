/*
 * Keeps a tk2d sprite showing whichever of eight facings matches where the main camera views Root
 * from. Each frame Update asks Get8DirIdx for the view sector. Only when the sector changes does
 * it parse the current clip name, rebuild it with the new direction number and resume at the same
 * clip time. Clip names follow charName_actName_N, where N is the integer value of an E8Dir, so
 * MakeAnimName and ParseAnimName must stay inverse.
 */
using ZensaRix.Util;
using UnityEngine;

public class EightWayAnim : MonoBehaviour
{
	/// <summary>
	/// Values run from 1 for eUp clockwise to 8 for eLeftUp, and these numbers are the clip-name
	/// suffixes; eNone is 9.
	/// </summary>
	public enum E8Dir
	{
		eUp = 1,
		eUpRight,
		eRight,
		eRightDown,
		eDown,
		eLeftDown,
		eLeft,
		eLeftUp,
		eNone
	}

	/// <summary>
	/// Sector edges in degrees: each facing owns a 45-degree band centred on a multiple of 45.
	/// </summary>
	private const float UpAngle = 22.5f;
	private const float LeftUpAngle = 67.5f;
	private const float LeftAngle = 112.5f;
	private const float LeftDownAngle = 157.5f;

	public GameObject Root;

	private Camera targetCamera;
	private tk2dSpriteAnimator animator;

	private EightWayAnim.E8Dir curDir = EightWayAnim.E8Dir.eNone;

	private void Start()
	{
		targetCamera = Camera.main;

		this.animator = this.GetComponent<tk2dSpriteAnimator>();

		if (null == animator)
		{
			Logger.LogWarning("Error! EightWayAnim need tk2dSpriteAnimator, but not found!");
			return;
		}        
	}

	private void Update()
	{
		if (null == targetCamera) {
			return;
		}

		E8Dir newDir = EightWayAnim.Get8DirIdx(targetCamera.transform, Root.transform);

		// Rebuilding only on change keeps the clip from restarting every frame, and PlayFrom with
		// ClipTimeSeconds keeps the animation phase across the switch.
		if (newDir != curDir) {
			curDir = newDir;

			tk2dSpriteAnimationClip clip = animator.CurrentClip;
			string charName = string.Empty;
			string actName = string.Empty;
			EightWayAnim.E8Dir dirIdx = EightWayAnim.E8Dir.eNone;
			ParseAnimName(clip.name, out charName, out actName, out dirIdx);
			string newName = MakeAnimName(charName, actName, newDir);

			animator.PlayFrom(newName, animator.ClipTimeSeconds);
		}
	}

	public void Play(string actName, string charName, float clipStartTime)
	{
		EightWayAnim.E8Dir newDir = EightWayAnim.Get8DirIdx(targetCamera.transform, Root.transform);
		string newName = MakeAnimName(charName, actName, newDir);
		animator.PlayFrom(newName, clipStartTime);
	}

	public string MakeAnimName(string charName, string actName, EightWayAnim.E8Dir dir)
	{
		return charName + "_" + actName + "_" + ((int)dir).ToString();
	}

	public bool ParseAnimName(string name, out string outCharName, out string outActName, out EightWayAnim.E8Dir outDirIdx)
	{
		outCharName = string.Empty;
		outActName = string.Empty;
		outDirIdx = EightWayAnim.E8Dir.eNone;

		// Splits at the first two underscores, so "hero_run_3" gives hero, run and eRightDown,
		// while "hero_big_run_3" leaves "run_3", which fails TryParse.
		int idx = name.IndexOf('_');
		if (idx < 0)
		{
			Logger.LogWarning("Error! [" + name + "] is not a animation name!");
			return false;
		}
		outCharName = name.Substring(0, idx);
		idx++;

		int idx2 = name.IndexOf('_', idx);
		if (idx2 < 0)
		{
			Logger.LogWarning("Error! [" + name + "] is not a animation name!");
			return false;
		}
		outActName = name.Substring(idx, idx2 - idx);
		idx2++;

		string name3 = name.Substring(idx2);
		int idx3 = -1;
		if (!int.TryParse(name3, out idx3))
		{
			Logger.LogWarning("Error! [" + name + "] is not a animation name!");
			return false;
		}

		outDirIdx = (EightWayAnim.E8Dir)idx3;

		return true;
	}

	public static EightWayAnim.E8Dir Get8DirIdx(Transform cameraGo, Transform targetGo)
	{
		Vector3 cameraFwd = cameraGo.forward;
		cameraFwd.y = 0;
		cameraFwd.Normalize();

		Vector3 right = targetGo.right;
		right.y = 0;
		right.Normalize();

		// Vector3.Angle is unsigned, from 0 to 180, so the side comes from the target's right
		// axis. A camera looking along the target's right gives a positive dot, and 90 becomes
		// -90, which is eLeft. Looking along the target's forward gives 0 (eUp), and looking
		// against it gives 180 (eDown).
		float dotValue = Vector3.Dot(cameraFwd, right);
		float rang = 1.0f;
		if (dotValue > 0)
		{
			rang = -1;
		}

		Vector3 targetFwd = targetGo.forward;
		targetFwd.y = 0;
		targetFwd.Normalize();

		float angle = Vector3.Angle(targetFwd, cameraFwd);

		angle *= rang;

		EightWayAnim.E8Dir retDir = EightWayAnim.E8Dir.eNone;

		// Bounds are strict, so an angle exactly on an edge, such as 22.5 or -67.5, matches no
		// branch and eNone is returned.
		if (angle < UpAngle && angle > -UpAngle)
		{
			retDir = EightWayAnim.E8Dir.eUp;
		}
		else if (angle < -UpAngle && angle > -LeftUpAngle)
		{
			retDir = EightWayAnim.E8Dir.eLeftUp;
		}
		else if (angle < -LeftUpAngle && angle > -LeftAngle)
		{
			retDir = EightWayAnim.E8Dir.eLeft;
		}
		else if (angle < -LeftAngle && angle > -LeftDownAngle)
		{
			retDir = EightWayAnim.E8Dir.eLeftDown;
		}
		else if (angle > UpAngle && angle < LeftUpAngle)
		{
			retDir = EightWayAnim.E8Dir.eUpRight;
		}
		else if (angle > LeftUpAngle && angle < LeftAngle)
		{
			retDir = EightWayAnim.E8Dir.eRight;
		}
		else if (angle > LeftAngle && angle < LeftDownAngle)
		{
			retDir = EightWayAnim.E8Dir.eRightDown;
		}
		else if (angle < -LeftDownAngle || angle > LeftDownAngle)
		{
			retDir = EightWayAnim.E8Dir.eDown;
		}

		return retDir;
	}
}
