/*
 * Base component for a camera rig that players operate. Awake finds a child Camera and takes that
 * camera's parent as the rig root, and subclasses react to input through InputCallBack. Scripted
 * moves run through two StraightLineMove interpolators: StartMoveCamera and SetRotCamera seed them
 * and set movable or rotable, and Update steps them while the clock's time scale is nonzero. Their
 * reached events, wired in Start, clear those flags and forward to the caller's callback.
 * ScreenPos2GroundPos turns a screen point into a ground hit for subclasses that pan.
 */
using Welvavex;
using UnityEngine;

public abstract class OperableCamera : MonoBehaviour
{
	public delegate void OnCalculateMoveReached(Vector3 interpPos);

	public delegate void OnCalculateRotReached(Vector3 interpPos);

	public delegate void OnMoveCameraCb(GameObject cameraRoot);

	/// <summary>
	/// Picks how subclasses limit pan offsets; InitClampOffset switches it to eAwl.
	/// </summary>
	public EClampOffsetType clampType;

	protected ClampOffset clamp = new ClampOffset();

	public OperableCamera.OnCalculateRotReached onCalculatedRotReached;

	public OperableCamera.OnCalculateMoveReached onCalculatedMoveReached;

	/// <summary>
	/// Layer name for ScreenPos2GroundPos; an empty value is replaced with "Walkable" on the first
	/// raycast.
	/// </summary>
	public string rayCheckLayer = string.Empty;

	/// <summary>
	/// Static, so one subscriber list is shared by every camera; ApplyOffset raises it with the rig
	/// root.
	/// </summary>
	public static event OperableCamera.OnMoveCameraCb onMoveCameraCb;

	private GameObject mCameraRootGo;

	private Camera mTargetCamera;

	/// <summary>
	/// Output buffers that Step writes each frame; newRotPos holds Euler angles, not a position.
	/// </summary>
	protected Vector3 newPos = Vector3.zero;

	protected Vector3 newRotPos = Vector3.zero;

	/// <summary>
	/// True means input arrives through the registered listener; false makes EnableOperation only
	/// record operationEnable.
	/// </summary>
	protected bool isCallBackEvent = true;

	protected InputActionListener inputListener;

	protected bool movable;

	protected bool rotable;

	protected bool operationEnable = true;

	/// <summary>
	/// World units per second; move duration is distance divided by this, so 40 units takes 2
	/// seconds.
	/// </summary>
	protected float moveSpeed = 20f;

	protected Transform moveTargetTran;

	protected StraightLineMove calculateMove = new StraightLineMove();

	protected StraightLineMove calculateRot = new StraightLineMove();

	protected float newProgress;

	protected float newRotProgress;

	/// <summary>
	/// Distance of the last StartMoveCamera call, which SetRotCamera reuses for its duration.
	/// </summary>
	protected float moveDistance;

	/// <summary>
	/// Stays -1 until SetFieldofViewScale stores the camera's rounded field of view.
	/// </summary>
	protected float fieldofView = -1f;

	protected float dFieldofView = 25f;

	protected float dFieldofViewStep;

	protected float step;

	protected float totalStep;

	protected bool isScaleFieldofView;

	protected bool isExpand = true;

	/// <summary>
	/// Ray from the most recent ScreenPos2GroundPos call.
	/// </summary>
	protected Ray yw;

	public Camera targetCamera
	{
		get
		{
			return this.mTargetCamera;
		}
		set
		{
			this.mTargetCamera = value;
		}
	}

	public GameObject targetCameraRootGo
	{
		get
		{
			return this.mCameraRootGo;
		}
		set
		{
			this.mCameraRootGo = value;
		}
	}

	protected virtual void Awake()
	{
		this.isCallBackEvent = true;
		// Takes the first Camera found on this object or its children; the rig root is only set
		// when one exists.
		this.targetCamera = (base.GetComponentInChildren(typeof(Camera)) as Camera);
		if (ZensaRix.Util.Logger.Assert(null != this.targetCamera, "Error! OperableCamera need work with Camera"))
		{
			this.targetCameraRootGo = this.targetCamera.transform.parent.gameObject;
		}
	}

	protected virtual void Start()
	{
		// Moves started before this runs have no reached handler wired, so their callbacks are not
		// forwarded.
		this.calculateMove.OnReachedEvent = new CalculateMove.OnCalculateOver(this.OnCameraMoveReached);
		this.calculateRot.OnReachedEvent = new CalculateMove.OnCalculateOver(this.OnCameraRotReached);
	}

	public virtual void ReStart(bool setCamPosSoon = true)
	{
	}

	protected virtual void Update()
	{
		// A zero time scale freezes scripted moves; while it is nonzero, steps use the system
		// delta.
		if (ZensaRix.Time.Clock.GetInstance().GetCShapeTimeScale() != 0)
		{
			if (this.movable && this.calculateMove != null)
			{
				this.calculateMove.Step(ZensaRix.Time.Clock.GetInstance().SysDeltaTimeSec, ref this.newProgress, ref this.newPos);
				// Scripted moves drive this component's own transform, whereas the pan and rotate
				// helpers below move the rig root.
				base.transform.position = this.newPos;
			}
			if (this.rotable && this.calculateRot != null)
			{
				this.calculateRot.Step(ZensaRix.Time.Clock.GetInstance().SysDeltaTimeSec, ref this.newRotProgress, ref this.newRotPos);
				Quaternion rotation = Quaternion.identity;
				// The interpolator works on Euler angles, so they are rebuilt into a quaternion
				// each frame.
				rotation.eulerAngles = this.newRotPos;
				base.transform.rotation = rotation;
			}
		}
	}

	protected virtual void Destroy()
	{
		this.EnableOperation(false);
	}

	private void OnDestroy()
	{
		// Only the input listener is released here; subclasses' Destroy and EnableOperation do
		// more than that and are left to their callers.
		if (this.inputListener != null)
		{
			InputMgr.GetInstance().ActionMgr.UnRegisterListener(this.inputListener);
		}
	}

	public virtual void EnableOperation(bool flag)
	{
		// With callbacks off, input is polled elsewhere and this flag is the only switch.
		if (!this.isCallBackEvent)
		{
			this.operationEnable = flag;
			return;
		}
		// The listener is created once and reused, so register and unregister always act on the
		// same object.
		if (this.inputListener == null)
		{
			this.inputListener = new InputActionListener();
			this.inputListener.active = true;
			this.inputListener.callBack = new InputActionListener.InputActionCallBack(this.InputCallBack);
			this.inputListener.prior = 2;
		}
		if (flag)
		{
			InputMgr.GetInstance().ActionMgr.RegisterListener(this.inputListener);
		}
		else
		{
			InputMgr.GetInstance().ActionMgr.UnRegisterListener(this.inputListener);
		}
	}

	protected abstract void InputCallBack(InputAction inAct);

	public void InitClampOffset(GameObject top, GameObject LT, GameObject LB, GameObject RT, GameObject RB)
	{
		this.clampType = EClampOffsetType.eAwl;
		this.clamp.top = top;
		this.clamp.leftTop = LT;
		this.clamp.leftBottom = LB;
		this.clamp.rightTop = RT;
		this.clamp.rightBottom = RB;
		this.clamp.initClampOffset();
	}

	public void SetClampType(EClampOffsetType cType)
	{
		this.clampType = cType;
	}

	protected virtual void ApplyOffset(Vector3 offset, Vector3 tempGrdPos)
	{
		if (OperableCamera.onMoveCameraCb != null)
		{
			OperableCamera.onMoveCameraCb(this.targetCameraRootGo);
		}
	}

	/// <summary>
	/// Each call with true toggles between shrinking and expanding; false returns without touching
	/// any state.
	/// </summary>
	public virtual void SetFieldofViewScale(bool _isScale = true)
	{
		if (!_isScale)
		{
			return;
		}
		this.isScaleFieldofView = _isScale;
		if (this.isExpand)
		{
			this.isExpand = false;
			this.totalStep = 0f;
			// Spreads the remaining change over the move's duration: dFieldofView 25, step 5 and
			// durationReciprocal 0.5 give 10 per unit of time.
			this.dFieldofViewStep = (this.dFieldofView - this.step) * this.calculateMove.durationReciprocal;
		}
		else
		{
			this.isExpand = true;
			this.totalStep = this.step;
			// The reverse run starts from step and goes back down to zero.
			this.dFieldofViewStep = -this.step * this.calculateMove.durationReciprocal;
		}
		this.fieldofView = Mathf.Round(this.targetCamera.fieldOfView);
	}

	/// <summary>
	/// Only a normal that is exactly one unit on a single positive axis changes an angle: (0,2,0)
	/// normalizes to (0,1,0) and adds yaw, while a diagonal normal re-applies the rotation
	/// unchanged.
	/// </summary>
	public virtual void RotCameraWithAngle(Vector3 normal, float angle)
	{
		if (null == this.targetCamera)
		{
			return;
		}
		normal = normal.normalized;
		Vector3 eulerAngles = this.targetCameraRootGo.transform.rotation.eulerAngles;
		if (normal.x == 1f)
		{
			eulerAngles.x += angle;
		}
		else if (normal.y == 1f)
		{
			eulerAngles.y += angle;
		}
		else if (normal.z == 1f)
		{
			eulerAngles.z += angle;
		}
		Quaternion rotation = Quaternion.identity;
		rotation.eulerAngles = eulerAngles;
		this.targetCameraRootGo.transform.rotation = rotation;
	}

	public virtual void PanCameraWithVector3(Vector3 worldPos)
	{
		if (null == this.targetCameraRootGo)
		{
			return;
		}
		this.targetCameraRootGo.transform.position = worldPos;
	}

	public virtual void RotAndPanCamrea(Transform tran)
	{
		this.moveTargetTran = tran;
		this.SetRotAndPanCamera();
	}

	/// <summary>
	/// Distances of 1 unit or less start nothing and never call func. 30 units at the default speed
	/// 20 take 1.5 seconds. A null func keeps any earlier callback.
	/// </summary>
	public void StartMoveCamera(Vector3 aTargetPos, OperableCamera.OnCalculateMoveReached func)
	{
		this.moveDistance = 0f;
		this.moveDistance = Vector3.Distance(base.transform.position, aTargetPos);
		if (this.moveDistance > 1f)
		{
			if (func != null)
			{
				this.onCalculatedMoveReached = func;
			}
			this.calculateMove.srcPos = base.transform.position;
			this.calculateMove.desPos = aTargetPos;
			this.calculateMove.duration = this.moveDistance / this.moveSpeed;
			this.calculateMove.Start();
			this.movable = true;
		}
	}

	public void SetRotCamera(Vector3 aTargetAngle, OperableCamera.OnCalculateRotReached func)
	{
		// The target rotation comes from moveTargetTran, so that must be set. Duration reuses
		// moveDistance, so this should follow StartMoveCamera, as SetRotAndPanCamera does.
		if (Mathf.Abs(Vector3.Distance(base.transform.rotation.eulerAngles, aTargetAngle)) > 0f)
		{
			if (func != null)
			{
				this.onCalculatedRotReached = func;
			}
			this.calculateRot.srcPos = base.transform.rotation.eulerAngles;
			this.calculateRot.desPos = this.moveTargetTran.rotation.eulerAngles;
			this.calculateRot.duration = this.moveDistance / this.moveSpeed;
			this.calculateRot.Start();
			this.rotable = true;
		}
	}

	public void StopMove()
	{
		this.movable = false;
	}

	/// <summary>
	/// Unlike StopMove, the ReSet methods also drop the stored callback.
	/// </summary>
	public void ReSetRot()
	{
		this.rotable = false;
		this.onCalculatedRotReached = null;
	}

	public void ReSetMove()
	{
		this.StopMove();
		this.onCalculatedMoveReached = null;
	}

	protected virtual void SetRotAndPanCamera()
	{
		if (null == this.moveTargetTran)
		{
			return;
		}
		this.StartMoveCamera(this.moveTargetTran.position, null);
		this.SetRotCamera(this.moveTargetTran.rotation.eulerAngles, null);
	}

	protected virtual void OnCameraMoveReached(Vector3 interpPos)
	{
		// Reaching the move target also ends rotation and forgets the target transform.
		this.movable = false;
		this.rotable = false;
		this.moveTargetTran = null;
		if (this.onCalculatedMoveReached != null)
		{
			this.onCalculatedMoveReached(interpPos);
		}
	}

	protected virtual void OnCameraRotReached(Vector3 interpPos)
	{
		this.rotable = false;
		if (this.onCalculatedRotReached != null)
		{
			this.onCalculatedRotReached(interpPos);
		}
	}

	protected virtual bool ScreenPos2GroundPos(Vector2 screenPos, out Vector3 groundPos)
	{
		if (null == this.targetCamera)
		{
			ZensaRix.Util.Logger.Assert(false, "error! lose camera ");
			groundPos = Vector3.zero;
			return false;
		}
		if (string.IsNullOrEmpty(this.rayCheckLayer))
		{
			this.rayCheckLayer = "Walkable";
		}
		// The mask holds one layer; rays reach 10000 units, and a miss returns false with a zero
		// position.
		int layerMask = 1 << LayerMask.NameToLayer(this.rayCheckLayer);
		this.yw = this.targetCamera.ScreenPointToRay(new Vector3(screenPos.x, screenPos.y, 0f));
		RaycastHit raycastHit;
		if (!Physics.Raycast(this.yw, out raycastHit, 10000f, layerMask))
		{
			groundPos.x = 0f;
			groundPos.y = 0f;
			groundPos.z = 0f;
			return false;
		}
		groundPos.x = raycastHit.point.x;
		groundPos.y = raycastHit.point.y;
		groundPos.z = raycastHit.point.z;
		return true;
	}
}
