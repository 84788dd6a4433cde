/*
 * Shows or hides the children of a grid dragged by a UIDraggableCamera, depending on whether they
 * lie inside the camera's view. In each Update where the drag momentum exceeds
 * momentumToSendNotify, and once on the first frame, it computes the visible world rectangle
 * widened by offsetOfRange, splits the grid's children into in-range and out-of-range lists, and
 * sets display on their UIGridContent components.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 滑动scrollview通知显示隐藏scrollview中子物件
/// </summary>
[RequireComponent(typeof(UIDraggableCamera))]
[AddComponentMenu("NGUI/UI/UIDraggableCameraNotify")]
public class UIDraggableCameraNotify : MonoBehaviour 
{
	/// <summary>
	/// 速度大于该参数的时候可以触发检查
	/// </summary>
	public float momentumToSendNotify = 0;

	private UIDraggableCamera dragCam;
	private Camera mCam;

	/// <summary>
	/// 包围盒
	/// </summary>
	private UIGrid mGrid;

	/// <summary>
	/// 检查
	/// </summary>
	public float notifyDelay = 0.01f;

	/// <summary>
	/// 范围偏移
	/// </summary>
	public Vector2 offsetOfRange = new Vector2(2, 2);

	/// <summary>
	/// 显示内的物体
	/// </summary>
	private List<Transform> inRange = new List<Transform>();

	/// <summary>
	/// 显示范围之外的物体
	/// </summary>
	private List<Transform> outRange = new List<Transform>();

	/// <summary>
	/// Starts true so the first Update runs one check even with no momentum; nothing sets it back
	/// to true.
	/// </summary>
	private bool canTrigger = true;

	void Awake()
	{
		dragCam = GetComponent<UIDraggableCamera>();
		mCam = GetComponent<Camera>();
		// The camera's rootForBounds must carry a UIGrid, since Update reads mGrid.
		mGrid = dragCam.rootForBounds.GetComponent<UIGrid>();		
	}

	void Update()
	{
		float curMag = dragCam.currentMomentum.magnitude;
		if(curMag>momentumToSendNotify || canTrigger)
		{
			canTrigger = false;
			//当前世界范围
			Rect worldRange = NGUIToolsEx.GetViewWorldRange(mCam,offsetOfRange);
			inRange.Clear();
			outRange.Clear();

			NGUIToolsEx.GetChildInRange(mGrid.gameObject,worldRange,ref inRange,ref outRange);
			
			//超出范围不显示物体
			for (int i=0,imax=inRange.Count;i<imax;i++)
			{
				// Children without a UIGridContent are skipped.
				UIGridContent child = inRange[i].GetComponent("UIGridContent") as UIGridContent;
				if(child)
				{
					child.display = true;
				}
			}
			
			for (int i=0,imax=outRange.Count;i<imax;i++)
			{
				UIGridContent child = outRange[i].GetComponent("UIGridContent") as UIGridContent;
				if(child)
				{
					child.display = false;
				}
			}
		}
	}
}
