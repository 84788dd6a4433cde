/*
 * Drives the camera through modes held in cameraMoveState: panning after a moving center object,
 * copying a followed target's pose, playing a spline locus, and queued close-ups that fly the
 * camera root to a framing point near a target and back. A separate show-time orbit circles a
 * target and takes over Update while isShowTime is set. Flights go through a SplineController, and
 * the framing helpers all return the one shared _tempTargetGo, repositioned on each call.
 * _tempCameraGo holds the pose to return to after close-ups, with Vector3.up meaning none is
 * recorded.
 */
using UnityEngine;
using System.Collections.Generic;
using Welvavex;
using ZensaRix.Util;
using ZensaRix.Time;

public class FollowTargetCamera : OperableCamera {

	public delegate void OnCloseUpEnd(string key);
	public delegate void OnMoveWithLocusEndCb(SplineController sc);

	public OnMoveWithLocusEndCb onMoveWithLocusEndCb;
	public OnCloseUpEnd onCloseUpEnd;
	public OnCloseUpEnd onCloseBackEnd;

	public GameObject offenseGo;
	public GameObject defenseGo;

	private string curEndKey = string.Empty;

	/// <summary>
	/// Close-up queue keyed by slot: curMoveIndex is the next slot to play and curMoveLength the
	/// next free slot at the back. ReSetCloseUp sets both to -1, so the first close-up after a
	/// reset uses key -1.
	/// </summary>
	private Dictionary<int, CloseUpParam> closeUpParamDic = new Dictionary<int, CloseUpParam>();
	private int curMoveIndex = 0;
	private int curMoveLength = 0;

	private GameObject _tempBeginGo = null;
	private GameObject _tempTargetGo = null;
	private GameObject _tempCameraGo = null;

	/// <summary>
	/// center is the center object's position when the last pan move started; camOffset is the
	/// accumulated pan destination, with zero meaning none yet.
	/// </summary>
	public Vector3 center = Vector3.zero;
	public Vector3 camOffset = Vector3.zero;
	public GameObject centerGo;
	public GameObject targetGo;
	private ECameraMoveState cameraMoveState = ECameraMoveState.eNone;
	private ECameraMoveState lastCameraMoveState = ECameraMoveState.eNone;

	public float centerCameraH = 50;
	public float centerCameraxR = 45;
	public float centerCamerayR = -45;
	public float centerCameraH_2 = 43;
	public float centerCameraxR_2 = 45;
	public float centerCamerayR_2 = -45;

	protected override void Awake()
	{
		base.Awake();		

		isCallBackEvent = false;
	}

	// Use this for initialization
	protected override void Start () {
		base.Start();

		_tempBeginGo = new GameObject("ForCameraMoveBegin");
		_tempTargetGo = new GameObject("ForCameraMoveTarget");
		_tempCameraGo = new GameObject("ForRecordLastCamera");
		_tempCameraGo.transform.position = Vector3.up;

		ReSet();
	}

	// Update is called once per frame
	protected override void Update () {
		if (ECameraMoveState.eNone != cameraMoveState && !isShowTime) {
			base.Update();

			if (ECameraMoveState.ePanWithCenter == cameraMoveState) {
				if (null != centerGo) {
					if (IsSplineMoving()) {
						return;
					}
					Vector3 center1 = centerGo.transform.position;
					Vector3 detal = center1- center;
					// Re-targets only after the center drifts more than about 6.3 units (squared
					// distance 40). The first time, camOffset is zero and a fresh framing point is
					// computed; later moves shift it by the drift. Speed grows with squared drift,
					// so an 8-unit drift gives 64 * 0.3 = 19.2.
					if (detal.sqrMagnitude > 40)
					{
						if (Vector3.zero == camOffset) {
							camOffset = GetMoveCenterGo(centerGo,1).transform.position;
						} else {
							camOffset += detal;
						}
						moveSpeed = 0.3f * detal.sqrMagnitude;
						StartMoveCamera(camOffset, null);
						center = centerGo.transform.position;
					}
				}
			} else if (ECameraMoveState.eFollowTargetMove == cameraMoveState) {
				if (null != targetGo) {
					this.transform.position = targetGo.transform.position;
					this.transform.rotation = targetGo.transform.rotation;
				}
			}
		}
		else if (isShowTime && showTimeCal != null)
		{
			float val = 0;
			Vector3 pos = Vector3.zero;
			// val scales showTimeTotalAngle, so val 0.5 with 90 degrees gives a 45-degree turn;
			// showTimeForward decides the sign.
			showTimeCal.Step(Clock.GetInstance().GetUnityDeltaTime(), ref val, ref pos);
			
			float angle = showTimeTotalAngle * val;
			if (!showTimeForward)
			{
				angle = -angle;
			}
			
			if (showTimeTargetGo != null)
			{
				// The quaternion is a rotation of angle degrees about world Y. It is applied to
				// firstPos's offset from the target, so the camera swings around the target's
				// current position while LookAt keeps it aimed.
				this.gameObject.transform.position = new Quaternion(0, Mathf.Sin(angle * 0.5f * Mathf.Deg2Rad), 0, Mathf.Cos(angle * 0.5f * Mathf.Deg2Rad)) * (firstPos - showTimeTargetGo.transform.position) + showTimeTargetGo.transform.position;
				this.gameObject.transform.LookAt(showTimeTargetGo.transform);
			}
			else
			{
				// A destroyed target ends the orbit through the normal end path.
				OnShowTimeOver(Vector3.zero);
			}
		}
	}

	protected override void Destroy()
	{
		// ReSet writes _tempCameraGo, so it must run before the helpers are destroyed.
		ReSet();
		Object.Destroy(_tempBeginGo);
		Object.Destroy(_tempTargetGo);
		Object.Destroy(_tempCameraGo);
	}

	/**
	 * @brief 停止所有镜头操作.
	 */
	public void ReSet() {
		// ReSetCloseUp may restore the pre-close-up state first, letting ReSetPanWithCenterGO
		// still see pan mode and pause its spline before both states are cleared.
		ReSetCloseUp();
		ReSetPanWithCenterGO();
		cameraMoveState = ECameraMoveState.eNone;
		lastCameraMoveState = ECameraMoveState.eNone;
	}

	public void ReSetPanWithCenterGO() {
		onMoveWithLocusEndCb = null;
		centerGo = null;
		center = Vector3.zero;
		camOffset = Vector3.zero;

		ReSetMove();
		ReSetRot();

		// The spline is paused only in pan mode, so flights owned by other modes keep running.
		if (ECameraMoveState.ePanWithCenter == cameraMoveState) {
			PauseSplineController(true);
		}
	}

	public GameObject GetMoveCenterGo(GameObject targetGo, float scale = 1) {
		if (null != targetGo) {
			return GetMoveCenterGo(targetGo.transform.position, scale);
		}
		return null;
	}

	/// <summary>
	/// Places the helper centerCameraH units back along the forward of the (centerCameraxR,
	/// centerCamerayR) rotation, so with 45 and -45 it sits above and behind the point, looking
	/// down at it. Every framing method returns this same object, so a later call moves what an
	/// earlier caller holds.
	/// </summary>
	public GameObject GetMoveCenterGo(Vector3 targetPos, float scale = 1) {
		if (null == _tempTargetGo) {
			_tempTargetGo = new GameObject("ForCameraMoveTarget");
		}

		Quaternion rot = Quaternion.Euler(centerCameraxR, centerCamerayR, 0);

		_tempTargetGo.transform.rotation = rot;
		Vector3 fwd = _tempTargetGo.transform.forward;

		Vector3 target_pos = targetPos + (-fwd)*(centerCameraH);
		_tempTargetGo.transform.position = target_pos;

		return _tempTargetGo;
	}

	public GameObject GetMoveCenterGo_2(GameObject targetGo, float scale = 1)
	{
		if (null != targetGo) {
			// up is the height above the target, which puts the helper at world height
			// centerCameraH_2 * scale. The horizontal distance up * sin(90 - xr) / sin(xr) is
			// split by |yr| into back and side parts. With 43, scale 0.7, target y 0.1 and angles
			// 45 and -45, this gives up 30, distance 30 and offset (21.2, 30, -21.2), which
			// Euler(45, -45, 0) points straight at the target.
			float up = centerCameraH_2 * scale - targetGo.transform.position.y;
			float xr = centerCameraxR_2;
			float yr = centerCamerayR_2;
			float bac_angle = Mathf.Abs(yr);
			float UBAngle = Mathf.Sin((90 - xr) * Mathf.Deg2Rad) * up / Mathf.Sin(xr * Mathf.Deg2Rad);
			float verZ = Mathf.Sin((90 - bac_angle) * Mathf.Deg2Rad) * UBAngle;
			float verX = Mathf.Sin(bac_angle * Mathf.Deg2Rad) * UBAngle;
			Vector3 pos = new Vector3(verX, up , -verZ);

			if (null == _tempTargetGo) {
				_tempTargetGo = new GameObject("ForCameraMoveTarget");
			}
			GameObject retGo = _tempTargetGo;
			retGo.transform.position = pos + targetGo.transform.position;
			Quaternion rot;
			rot = new Quaternion();
			rot.eulerAngles = new Vector3(xr, yr, 0);
			retGo.transform.rotation = rot;
			return retGo;
		}
		return null;
	}

	/// <summary>
	/// qua rotates the target's world forward. For a target facing +Z, the Euler(-45, 0, 0) from
	/// NextCloseUp lifts the offset 45 degrees above its front, and the helper looks back from
	/// length units out. targetGo must be non-null.
	/// </summary>
	public GameObject GetMoveCenterGo_FaceToFace(GameObject targetGo, Quaternion qua, float length = 20f)
	{
		Vector3 fwd = targetGo.transform.forward;

		Vector3 dir = qua * fwd; 

		if (null == _tempTargetGo) {
			_tempTargetGo = new GameObject("ForCameraMoveTarget");
		}
		GameObject retGo = _tempTargetGo;
		retGo.transform.position = targetGo.transform.position + dir * length;
		retGo.transform.LookAt(targetGo.transform);

		return retGo;
	}

	/**
	 * @brief 镜头就会移动，指向targetGo,并且跟随moveTargetGo，直到别的镜头操作，或移动到moveTargetGo
	 */
	public void LookAtOtherAndMoveGO(GameObject moveTargetGo, GameObject viewTargetGo = null, bool followMove = false, bool lookAtTarget = true, bool interruptCur = false, float duration = 4f, 
		SplineController.OnLocusEnd aOnFollowCenterEndCb = null, bool useUnityTime = true, bool setPosImme = true)
	{
		SplineController sc = targetCameraRootGo.GetComponentInChildren(typeof(SplineController)) as SplineController;
		
		if (null != sc && null != moveTargetGo) {
			sc.setPosImme = setPosImme;
			sc.TempFollowSpline(targetCameraRootGo, viewTargetGo, moveTargetGo, interruptCur, string.Empty, lookAtTarget, duration, followMove, aOnFollowCenterEndCb, useUnityTime);
		} else {
			// Without a controller or move target, the camera root jumps straight to the pose. The
			// close-up queue is then cleared and onCloseBackEnd fired once, as at the end of a
			// return.
			Logger.Assert(false, "Error!!! LookAtOtherAndMoveGo SplineController is Null!!!! ");
			if (null != moveTargetGo) {
				targetCameraRootGo.transform.position = moveTargetGo.transform.position;
			}

			if (null != viewTargetGo) {
				targetCameraRootGo.transform.LookAt(viewTargetGo.transform);
			}

			ReSetCloseUp();
			
			if (onCloseBackEnd != null)
				onCloseBackEnd(string.Empty);
			onCloseBackEnd = null;
		}
	}

	private void PauseSplineController(bool pause) {
		SplineController sc = targetCameraRootGo.GetComponentInChildren(typeof(SplineController)) as SplineController;
		if (null != sc) {
			sc.Pause(pause);
		}
	}

	private SplineController forIsMoving = null;
	private bool IsSplineMoving()
	{
		if (null == forIsMoving) {
			forIsMoving = targetCameraRootGo.GetComponentInChildren(typeof(SplineController)) as SplineController;
		}
		
		if (null != forIsMoving) {
			return forIsMoving.IsMoving();
		}
		
		return false;
	}

	public bool MoveWithCenterGo(GameObject _centerGo)
	{
		if (null == _centerGo) {
			return false;
		}
		
		// Fails while the state is locked in eShowing. ReSetPanWithCenterGO runs after the switch,
		// so it also pauses any running spline and zeroes camOffset, which makes the first pan
		// move compute a new framing point.
		if (ChangeCameraMoveState(ECameraMoveState.ePanWithCenter)) {
			ReSetPanWithCenterGO();
			center = _centerGo.transform.position;
			centerGo = _centerGo;
			return true;
		}
		return false;
	}

	public void UpdateCenterGo(GameObject _centerGo) {
		// Swaps the center object without resetting center, so the next drift is measured from the
		// previous object's recorded position.
		if (ChangeCameraMoveState(ECameraMoveState.ePanWithCenter)) {
			centerGo = _centerGo;
		}
	}

	public void MoveToPosImme(Vector3 pos) {
		this.transform.position = pos;
	}
	
	public void MoveToTargetGoImme(GameObject targetGo) {
		if (null == targetGo) {
			return;
		}
		this.transform.position = targetGo.transform.position;
		this.transform.rotation = targetGo.transform.rotation;
	}
	
	public void FollowMoveTarget(GameObject aTargetGo) {
		targetGo = aTargetGo;
	}

	//true change ,false no change
	public bool ChangeCameraMoveState(ECameraMoveState aState) {
		// eShowing locks the state until ReSetCloseUp or the locus end clears it; any other call
		// overwrites lastCameraMoveState, even with the same state.
		if (ECameraMoveState.eShowing == cameraMoveState) {
			return false;
		}
		
		lastCameraMoveState = cameraMoveState;
		cameraMoveState = aState;
		return true;
	}
	
	public ECameraMoveState GetCurCameraMoveState() {
		return cameraMoveState;
	}

	/**
	 * @brief 镜头就会按开始填包计算的时间，按样条走过去，除非别的镜头操作，走到头为止 (清掉done)
	 */
	public void MoveWithLocusCamera(string locusKey, bool stratImme = false, int forward = 1, OnMoveWithLocusEndCb endCb = null) {
		// Uses the SplineController on this object, not the one under the camera root. endCb
		// replaces the stored callback only when given.
		SplineController sc = this.gameObject.GetComponent<SplineController>();
		if (null != sc) {
			sc.FollowSpline(locusKey, stratImme, forward, false);
			sc.onLocusEnd += OnMoveWithLocusEnd;
			if (endCb != null)
				onMoveWithLocusEndCb = endCb;

			ChangeCameraMoveState(ECameraMoveState.eShowing);
		}
	}
	
	private void OnMoveWithLocusEnd(SplineController sc) {
		sc.onLocusEnd -= OnMoveWithLocusEnd;
		// Writes the state directly, lifting the eShowing lock that ChangeCameraMoveState would
		// keep.
		cameraMoveState = ECameraMoveState.eNone;
		if (onMoveWithLocusEndCb != null)
		{
			onMoveWithLocusEndCb(sc);
			onMoveWithLocusEndCb = null;
		}
	}

	private bool isShowTime = false;
	private OnCloseUpEnd curShowTimeEndCb;
	private string curShowTimeString = string.Empty;
	
	private StraightLineMove showTimeCal = null;
	
	private float showTimeTotalAngle = 0f;
	private bool showTimeForward = false;

	private Vector3 firstPos = Vector3.zero;
	private Vector3 showTimeCenterPos = Vector3.zero;
	
	private GameObject showTimeTargetGo = null;

	public void ShowTime(GameObject aTargetGo, OnCloseUpEnd aOnCloseUpEnd, string aEndKey, float duration,  Vector3 aFirstPos, bool forward = false, float radius = 20, float angleLength = 135)
	{
		if (null == aTargetGo)
			return;
		
		isShowTime = true;
		
		showTimeTargetGo = aTargetGo;
		
		showTimeCal = new StraightLineMove();
		
		showTimeCal.duration = duration;
		
		showTimeCal.srcPos = Vector3.zero;
		
		showTimeCal.desPos = Vector3.zero;
		
		showTimeCal.OnReachedEvent = OnShowTimeOver;
		
		showTimeTotalAngle = angleLength;

		showTimeForward = forward;

		showTimeCenterPos = aTargetGo.transform.position;

		curShowTimeString = aEndKey;

		// The center height is 0.7 times the sum of camera and target heights, so a camera at 30
		// and a target at 0 give 21. aFirstPos is a direction scaled by radius to get the start
		// point.
		showTimeCenterPos.y = (gameObject.transform.position.y + aTargetGo.transform.position.y) * 0.7f;
		firstPos = aFirstPos * radius + showTimeCenterPos;

		curShowTimeEndCb = aOnCloseUpEnd;

		showTimeCal.Start();
	}

	public void ShowTime(GameObject aTargetGo, OnCloseUpEnd aOnCloseUpEnd, string aEndKey, float duration, bool forward = false, float radius = 20, float firstAngle = 0, float angleLength = 90)
	{
		// Reuses the last start direction, or the camera's current one on the first orbit;
		// firstAngle is ignored.
		Vector3 dir = (firstPos - showTimeCenterPos).normalized;
		if (Vector3.zero == dir)
			dir = (gameObject.transform.position - aTargetGo.transform.position).normalized;
		ShowTime(aTargetGo, aOnCloseUpEnd, aEndKey, duration, dir, forward, radius, angleLength);
	}
	
	public void OnShowTimeOver(Vector3 v3)
	{
		// The callback runs before the show-time fields are cleared; v3 only matches the
		// reached-event signature.
		if (curShowTimeEndCb != null)
			curShowTimeEndCb(curShowTimeString);
		isShowTime = false;
		curShowTimeString = string.Empty;
		curShowTimeEndCb = null;
		showTimeTargetGo = null;
	}

	public void CloseUp(GameObject aTargetGo, OnCloseUpEnd aOnCloseUpEnd, string aEndKey, float aDuration = 1f, float aScale = 0.7f, bool newCloseUp = false, bool aFaceToface = false) {
		if (null == aTargetGo) {
			return;
		}
		
		if (ECameraMoveState.eShowing != cameraMoveState) {
			lastCameraMoveState = cameraMoveState;
			cameraMoveState = ECameraMoveState.eShowing;
		}

		bool val = false;
		// With no pose recorded, the camera root pose is saved and the close-up plays at once;
		// otherwise it is appended, or, with newCloseUp, put before the next queued one. After a
		// reset, the first close-up takes key -1 and plays, moving the index to 0. A queued one
		// then takes key 0, and a newCloseUp takes key -1 so it plays first. Dictionary.Add throws
		// if the key is already queued.
		if (Vector3.up == _tempCameraGo.transform.position) {
			_tempCameraGo.transform.position = targetCameraRootGo.transform.position;
			_tempCameraGo.transform.rotation = targetCameraRootGo.transform.rotation;
			val = true;
		}

		if (val) {
			closeUpParamDic.Add(curMoveLength, new CloseUpParam(aTargetGo, aOnCloseUpEnd, aEndKey, aScale, aDuration, aFaceToface));
			curMoveLength++;
			NextCloseUp();
		} else if (!newCloseUp) {
			closeUpParamDic.Add(curMoveLength, new CloseUpParam(aTargetGo, aOnCloseUpEnd, aEndKey, aScale, aDuration, aFaceToface));
			curMoveLength++;
		} else {
			closeUpParamDic.Add(--curMoveIndex, new CloseUpParam(aTargetGo, aOnCloseUpEnd, aEndKey, aScale, aDuration, aFaceToface));
		}
	}

	/// <returns>false: no more next!</returns>
	private bool NextCloseUp()
	{
		// An entry whose target is null is neither played nor removed, so the index stays put and
		// false is returned.
		if (null != closeUpParamDic && 0 < closeUpParamDic.Count && closeUpParamDic.ContainsKey(curMoveIndex)) {
			CloseUpParam cParam = closeUpParamDic[curMoveIndex];
			Logger.Assert(null != cParam, "FollowTargetCamera CloseUpParamDic wrong param !");
			if (null != cParam.targetGo) {
				GameObject bGo = null;
				if (cParam.faceToface)
				{
					bGo = GetMoveCenterGo_FaceToFace(cParam.targetGo, Quaternion.Euler(-45, 0, 0));
				}
				else
				{
					bGo = GetMoveCenterGo_2(cParam.targetGo, cParam.scale);
				}
				GameObject vGo = cParam.targetGo;
				onCloseUpEnd = cParam.onCloseUpEnd;
				curEndKey = cParam.endKey;
				// The flight interrupts any current spline move and ends in OnCloseUpOver. The
				// queue advances only when CloseUpBack or CloseUpBackOver calls this again.
				LookAtOtherAndMoveGO(bGo, vGo, false, true, true, cParam.duration, OnCloseUpOver , true, true);
				closeUpParamDic.Remove(curMoveIndex);
				curMoveIndex++;
				return true;
			}
		}

		return false;
	}
	
	private void OnCloseUpOver(SplineController sc)
	{
		if (onCloseUpEnd != null)
			onCloseUpEnd(curEndKey);

		if (null != sc) {
			sc.DetachOnLocusEnd(OnCloseUpOver);
		}
	}

	/// <summary>
	/// Records this transform rather than the camera root; once recorded, CloseUp queues instead of
	/// playing at once.
	/// </summary>
	public void RecordTempCameraGo() { 
		_tempCameraGo.transform.position = this.transform.position;
		_tempCameraGo.transform.rotation = this.transform.rotation;
	}
	
	public void ReSetCloseUp() {
		curMoveIndex = -1;
		curMoveLength = -1;
		closeUpParamDic.Clear();
		onCloseUpEnd = null;
		_tempCameraGo.transform.position = Vector3.up;
		if (cameraMoveState == ECameraMoveState.eShowing)
		{
			cameraMoveState = lastCameraMoveState;
		}
		PauseSplineController(true);
	}

	public void CloseUpBack(float duration = 1f, OnCloseUpEnd aoOnCloseBackEnd = null, string backKey = "", bool interuptNow = false) {
		// The next queued close-up plays if there is one; otherwise the camera flies back to the
		// recorded pose, ending in CloseUpBackOver.
		if (Vector3.up != _tempCameraGo.transform.position) {
			if (aoOnCloseBackEnd != null)
				onCloseBackEnd = aoOnCloseBackEnd;
			if (!NextCloseUp())
				LookAtOtherAndMoveGO(_tempCameraGo, null, false, false, interuptNow, duration, CloseUpBackOver);
			return;
		}

		Logger.Assert(false, " CloseUpBack false!!!!! Need Return! ");
		if (aoOnCloseBackEnd != null) 
			aoOnCloseBackEnd(string.Empty);
	}

	private void CloseUpBackOver(SplineController sc) {
		// A close-up queued during the return is played instead; otherwise the queue and state are
		// reset and onCloseBackEnd fires once.
		if (!NextCloseUp()) {
			ReSetCloseUp();
			
			if (onCloseBackEnd != null)
				onCloseBackEnd(string.Empty);
			onCloseBackEnd = null;
		}

		if (null != sc) {
			sc.DetachOnLocusEnd(CloseUpBackOver);
		}
	}
	
	#region InputCB
	protected override void InputCallBack(InputAction inAct) {
	}
	#endregion
}
