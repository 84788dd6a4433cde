/*
 * Pans a camera rig over the ground by dragging. Each drag step maps the previous and current
 * screen points to ground hits and moves the rig root by their difference times PanCoe, so the
 * ground point under the finger stays under it. Input comes three ways: Update polls touches
 * through UpdateIOS when listener callbacks are off, InputCallBack runs a small EPanStatus state
 * machine when the listener is used, and UpdatePC handles right-mouse drags. Offsets pass through
 * ClampOffsetPos before they are applied. At release, OnTouchEnd and OnTouchEnd_Ground receive the
 * screen and ground deltas and the gesture time; these and the delay hooks are left for
 * subclasses.
 */
using Welvavex;
using UnityEngine;

public class PanCamera : OperableCamera
{
	public delegate void OnTouchMoveCb(Vector3 aGroundPos, Vector3 aScreenPos);

	public Transform initTransform;

	public Transform beginTran;

	public Transform endTran;

	/// <summary>
	/// Bounds captured in ReStart: rightTop from beginTran and leftBottom from endTran.
	/// </summary>
	private Vector3 rightTop;

	private Vector3 leftBottom;

	/// <summary>
	/// A zero value means no touch is recorded yet, so a touch exactly at screen (0,0) looks like
	/// none.
	/// </summary>
	protected Vector3 lastTouchPos = Vector3.zero;

	protected Vector3 firstTouchPos = Vector3.zero;

	protected Vector3 deltaGrdPos = Vector3.zero;

	protected float PanCoe = 1f;

	protected Vector3 lastGroundPos = Vector3.zero;

	private Vector2 temp;

	/// <summary>
	/// Zero means no gesture is in progress; UpdateIOS checks this before reporting an end.
	/// </summary>
	private float firstTouchTime;

	private EPanStatus panStatus;

	private bool isPressing;

	public event PanCamera.OnTouchMoveCb onTouchMoveCb;

	protected override void Awake()
	{
		base.Awake();
		// Turns off the listener path, so Update polls touches and EnableOperation only toggles
		// operationEnable.
		this.isCallBackEvent = false;
	}

	protected override void Start()
	{
		base.Start();
		this.ReStart(true);
	}

	public override void ReStart(bool setCamPosSoon = true)
	{
		base.ReStart(true);
		if (null != this.initTransform)
		{
			// With setCamPosSoon false the rig keeps its place, but the bounds are still
			// refreshed.
			if (setCamPosSoon)
			{
				this.targetCameraRootGo.transform.position = this.initTransform.position;
				this.targetCameraRootGo.transform.rotation = this.initTransform.rotation;
			}
		}
		else
		{
			ZensaRix.Util.Logger.LogWarning("PanCamera ReStart initTransfrom is Null!");
		}
		if (null != this.beginTran)
		{
			this.rightTop = this.beginTran.transform.position;
		}
		if (null != this.endTran)
		{
			this.leftBottom = this.endTran.transform.position;
		}
		// Makes the shared clamp ignore height, matching the flat pans here.
		this.clamp.ignoreY = true;
	}

	protected override void Update()
	{
		if (this.isCallBackEvent)
		{
			return;
		}
		if (!Welvavex.InputMgr.GetInstance().MouseFocus)
		{
			return;
		}
		if (!this.operationEnable)
		{
			return;
		}
		this.UpdateIOS();
	}

	private void Reset()
	{
		this.lastTouchPos = Vector3.zero;
		this.firstTouchPos = Vector3.zero;
		this.firstTouchTime = 0f;
	}

	protected virtual void RecordTouch(Touch touch)
	{
		// The first record of a gesture stores the start position and time that the end callbacks
		// measure from.
		if (this.lastTouchPos == Vector3.zero)
		{
			this.firstTouchPos = touch.position;
			this.firstTouchTime = Time.time;
		}
		this.lastTouchPos = touch.position;
	}

	protected void RecordTouch(Vector3 touchPos)
	{
		if (this.lastTouchPos == Vector3.zero)
		{
			this.firstTouchPos = touchPos;
			this.firstTouchTime = Time.time;
		}
		this.lastTouchPos = touchPos;
	}

	private void UpdateIOS()
	{
		bool hasSingleTouch = true;
		// Zero touches or two or more end any gesture in progress; only a single touch pans.
		if (Input.touchCount <= 0 || Input.touchCount > 1)
		{
			hasSingleTouch = false;
		}
		if (!hasSingleTouch)
		{
			if (!Mathf.Approximately(0f, this.firstTouchTime))
			{
				Vector3 endTouchPos = this.lastTouchPos;
				this.OnTouchEnd(endTouchPos - this.firstTouchPos, Time.time - this.firstTouchTime);
				Vector3 endGroundPos = Vector3.zero;
				Vector3 firstGroundPos = Vector3.zero;
				this.ScreenPos2GroundPos(endTouchPos, out endGroundPos);
				this.ScreenPos2GroundPos(this.firstTouchPos, out firstGroundPos);
				this.OnTouchEnd_Ground(endGroundPos - firstGroundPos, Time.time - this.firstTouchTime);
				this.ReSetDelayRec();
				this.Reset();
			}
			return;
		}
		Touch touch = default(Touch);
		int i = 0;
		int touchCount = Input.touchCount;
		while (i < touchCount)
		{
			touch = Input.GetTouch(i);
			// An ended or cancelled touch reports the gesture end and returns without panning.
			if (touch.phase == TouchPhase.Canceled || touch.phase == TouchPhase.Ended)
			{
				Vector3 position = touch.position;
				this.OnTouchEnd(position - this.firstTouchPos, Time.time - this.firstTouchTime);
				Vector3 endGroundPos = Vector3.zero;
				Vector3 firstGroundPos = Vector3.zero;
				this.ScreenPos2GroundPos(position, out endGroundPos);
				this.ScreenPos2GroundPos(this.firstTouchPos, out firstGroundPos);
				this.OnTouchEnd_Ground(endGroundPos - firstGroundPos, Time.time - this.firstTouchTime);
				this.ReSetDelayRec();
				this.Reset();
				return;
			}
			i++;
		}
		if (touch.phase == TouchPhase.Began || touch.phase == TouchPhase.Stationary)
		{
			this.RecordTouch(touch);
			// Re-sampling the ground under the finger makes the next move measure from here.
			this.ScreenPos2GroundPos(this.lastTouchPos, out this.lastGroundPos);
			if (touch.phase == TouchPhase.Stationary)
			{
				this.OnStationary();
			}
		}
		// Subclasses can hold back panning for a while after a touch begins.
		if (this.IsInTheDelayTime(touch.position))
		{
			return;
		}
		if (touch.phase == TouchPhase.Moved)
		{
			if (Vector3.zero != this.lastTouchPos)
			{
				Vector3 groundPos = Vector3.zero;
				this.ScreenPos2GroundPos(touch.position, out groundPos);
				this.OnTouchMove(groundPos, touch.position);
				// Last minus current: dragging a ground hit from (10,0,5) to (12,0,5) gives
				// (-2,0,0), so the rig slides back and the ground follows the finger.
				this.deltaGrdPos = (this.lastGroundPos - groundPos) * this.PanCoe;
				this.ClampOffsetPos(this.targetCameraRootGo.transform.position, ref this.deltaGrdPos);
				this.ApplyOffset(this.deltaGrdPos, groundPos);
			}
			// Updating last after each step keeps later deltas incremental instead of growing from
			// the start.
			this.RecordTouch(touch);
			this.ScreenPos2GroundPos(this.lastTouchPos, out this.lastGroundPos);
		}
	}

	protected override void ApplyOffset(Vector3 offset, Vector3 tempGrdPos)
	{
		// The rig moves first so subscribers to the static event see the new position.
		this.targetCameraRootGo.transform.position += offset;
		base.ApplyOffset(offset, tempGrdPos);
	}

	protected virtual void OnStationary()
	{
	}

	protected virtual void OnTouchMove(Vector3 aGroundPos, Vector3 aScreenPos)
	{
		if (this.onTouchMoveCb != null)
		{
			this.onTouchMoveCb(aGroundPos, aScreenPos);
		}
	}

	private void UpdatePC()
	{
		// Mouse button 1 is the right button; a press only records a start if none is stored.
		if (Input.GetMouseButtonDown(1))
		{
			this.isPressing = true;
			if (this.lastTouchPos == Vector3.zero)
			{
				this.RecordTouch(Input.mousePosition);
				this.ScreenPos2GroundPos(this.lastTouchPos, out this.lastGroundPos);
			}
		}
		else if (Input.GetMouseButtonUp(1))
		{
			this.isPressing = false;
			this.lastTouchPos = Input.mousePosition;
			this.ScreenPos2GroundPos(this.lastTouchPos, out this.lastGroundPos);
			this.OnTouchEnd(this.lastGroundPos - this.firstTouchPos, Time.time - this.firstTouchTime);
			this.ReSetDelayRec();
			// Clearing lastTouchPos makes the next press start a new record; firstTouchTime is
			// left as it is.
			this.lastTouchPos = Vector3.zero;
		}
		if (!this.isPressing)
		{
			return;
		}
		// No mouse movement since the last step means nothing to pan.
		if (this.lastTouchPos == Input.mousePosition)
		{
			return;
		}
		if (this.IsInTheDelayTime(Input.mousePosition))
		{
			return;
		}
		Vector3 mousePosition = Input.mousePosition;
		Vector3 groundPos;
		this.ScreenPos2GroundPos(mousePosition, out groundPos);
		this.OnTouchMove(groundPos, mousePosition);
		Vector3 offset = (this.lastGroundPos - groundPos) * this.PanCoe;
		this.ClampOffsetPos(this.targetCameraRootGo.transform.position, ref offset);
		this.ApplyOffset(offset, groundPos);
		this.lastTouchPos = Input.mousePosition;
		this.ScreenPos2GroundPos(this.lastTouchPos, out this.lastGroundPos);
	}

	protected override void InputCallBack(InputAction inAct)
	{
		Vector3 touchPos = Vector3.zero;
		// A press or a drag from idle or ended becomes eBegin, and a drag from eBegin becomes
		// eMoving. Exit or up while active becomes an end state with its position; anything else
		// resets to eNone.
		switch (inAct.id)
		{
		case InputActionID.IA_ONEPOINT_PRESS:
		{
			Welvavex.IA_OnePointPress pressAct = inAct as Welvavex.IA_OnePointPress;
			touchPos.x = pressAct.pos.x;
			touchPos.y = pressAct.pos.y;
			this.panStatus = EPanStatus.eBegin;
			break;
		}
		case InputActionID.IA_ONEPOINT_DRAG:
		{
			Welvavex.IA_OnePointDrag dragAct = inAct as Welvavex.IA_OnePointDrag;
			touchPos.x = dragAct.pos.x;
			touchPos.y = dragAct.pos.y;
			if (this.panStatus == EPanStatus.eNone || this.panStatus == EPanStatus.eDragEnd || this.panStatus == EPanStatus.eUpEnd)
			{
				this.panStatus = EPanStatus.eBegin;
			}
			else if (this.panStatus == EPanStatus.eBegin)
			{
				this.panStatus = EPanStatus.eMoving;
			}
			break;
		}
		case InputActionID.IA_ONEPOINT_DRAG_EXIT:
		{
			if (this.panStatus != EPanStatus.eNone && this.panStatus != EPanStatus.eDragEnd && this.panStatus != EPanStatus.eUpEnd)
			{
				this.panStatus = EPanStatus.eDragEnd;
				Welvavex.IA_OnePointDragExit dragExitAct = inAct as Welvavex.IA_OnePointDragExit;
				touchPos.x = dragExitAct.pos.x;
				touchPos.y = dragExitAct.pos.y;
			}
			else
			{
				this.panStatus = EPanStatus.eNone;
			}
			break;
		}
		case InputActionID.IA_ONEPOINT_UP:
		{
			if (this.panStatus != EPanStatus.eNone && this.panStatus != EPanStatus.eDragEnd && this.panStatus != EPanStatus.eUpEnd)
			{
				this.panStatus = EPanStatus.eUpEnd;
				Welvavex.IA_OnePointUp upAct = inAct as Welvavex.IA_OnePointUp;
				touchPos.x = upAct.pos.x;
				touchPos.y = upAct.pos.y;
			}
			else
			{
				this.panStatus = EPanStatus.eNone;
			}
			break;
		}
		default:
			this.panStatus = EPanStatus.eNone;
			break;
		}
		if (this.panStatus == EPanStatus.eNone)
		{
			return;
		}
		switch (this.panStatus)
		{
		case EPanStatus.eBegin:
			this.RecordTouch(touchPos);
			this.ScreenPos2GroundPos(this.lastTouchPos, out this.lastGroundPos);
			// The result is discarded; only a subclass's side effects matter here.
			this.IsInTheDelayTime(touchPos);
			break;
		case EPanStatus.eDragEnd:
		case EPanStatus.eUpEnd:
		{
			this.OnTouchEnd(touchPos - this.firstTouchPos, Time.time - this.firstTouchTime);
			Vector3 endGroundPos;
			Vector3 firstGroundPos;
			this.ScreenPos2GroundPos(touchPos, out endGroundPos);
			this.ScreenPos2GroundPos(this.firstTouchPos, out firstGroundPos);
			this.OnTouchEnd_Ground(endGroundPos - firstGroundPos, Time.time - this.firstTouchTime);
			this.ReSetDelayRec();
			this.Reset();
			break;
		}
		case EPanStatus.eMoving:
		{
			if (this.IsInTheDelayTime(touchPos))
			{
				return;
			}
			if (Vector3.zero != this.lastTouchPos)
			{
				Vector3 groundPos = Vector3.zero;
				this.ScreenPos2GroundPos(touchPos, out groundPos);
				this.OnTouchMove(groundPos, touchPos);
				this.deltaGrdPos = (this.lastGroundPos - groundPos) * this.PanCoe;
				this.ClampOffsetPos(this.targetCameraRootGo.transform.position, ref this.deltaGrdPos);
				this.ApplyOffset(this.deltaGrdPos, groundPos);
			}
			this.RecordTouch(touchPos);
			this.ScreenPos2GroundPos(this.lastTouchPos, out this.lastGroundPos);
			break;
		}
		}
	}

	protected virtual EPanOutType ClampOffsetPos(Vector3 srcPos, ref Vector3 offset)
	{
		// For eAwl, y is zeroed before and after the shared clamp so only horizontal motion
		// passes.
		if (this.clampType == EClampOffsetType.eAwl)
		{
			offset.y = 0f;
			this.clamp.Update(ref offset, srcPos);
			offset.y = 0f;
			return EPanOutType.eNone;
		}
		int outFlags = 0;
		float leftBottomX = this.leftBottom.x;
		float leftBottomZ = this.leftBottom.z;
		float rightTopX = this.rightTop.x;
		float rightTopZ = this.rightTop.z;
		float x = srcPos.x;
		float z = srcPos.z;
		float offsetX = offset.x;
		float offsetZ = offset.z;
		// Each axis is zeroed when the moved position would leave the range, and flags are ORed:
		// rightTop.x 50, x 48, offset.x 3 gives 51, so offset.x becomes 0 and flag 4 is set.
		if (x + offsetX > rightTopX)
		{
			offset.x = 0f;
			outFlags |= 4;
		}
		if (x + offsetX < leftBottomX)
		{
			offset.x = 0f;
			outFlags |= 1;
		}
		offset.y = 0f;
		// On Z, leftBottom.z is the upper limit and rightTop.z is the lower, so endTran lies at
		// higher Z than beginTran.
		if (z + offsetZ > leftBottomZ)
		{
			offset.z = 0f;
			outFlags |= 16;
		}
		if (z + offsetZ < rightTopZ)
		{
			offset.z = 0f;
			outFlags |= 32;
		}
		return (EPanOutType)outFlags;
	}

	/// <summary>
	/// Uses the same bounds and flags, but snaps the position to the edge instead of cancelling
	/// motion.
	/// </summary>
	protected EPanOutType ClampPos(ref Vector3 srcPos)
	{
		int outFlags = 0;
		float leftBottomX = this.leftBottom.x;
		float leftBottomZ = this.leftBottom.z;
		float rightTopX = this.rightTop.x;
		float rightTopZ = this.rightTop.z;
		float x = srcPos.x;
		float z = srcPos.z;
		if (x > rightTopX)
		{
			srcPos.x = rightTopX;
			outFlags |= 4;
		}
		if (x < leftBottomX)
		{
			srcPos.x = leftBottomX;
			outFlags |= 1;
		}
		if (z > leftBottomZ)
		{
			srcPos.z = leftBottomZ;
			outFlags |= 16;
		}
		if (z < rightTopZ)
		{
			srcPos.z = rightTopZ;
			outFlags |= 32;
		}
		return (EPanOutType)outFlags;
	}

	protected virtual void OnTouchEnd_Ground(Vector3 groundDelta, float deltaTime)
	{
	}

	protected virtual void OnTouchEnd(Vector3 deltaTouch, float deltaTime)
	{
	}

	protected virtual bool IsInTheDelayTime(Vector3 touchPos)
	{
		// By default nothing is delayed.
		return false;
	}

	protected virtual void ReSetDelayRec()
	{
	}
}
