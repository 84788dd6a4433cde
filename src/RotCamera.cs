/*
 * Orbits the rig root about world up around the point targetPtZ units in front of the screen
 * centre. It acts only on drag actions that MouseButtonID.IsButton accepts with 4. Angle is
 * deltaPos.y times -speed: 10 pixels at 0.9 turn -9 degrees.
 */
using Welvavex;
using UnityEngine;

public class RotCamera : OperableCamera
{
	public Transform thisTran;

	public float speed = 0.9f;

	public float targetPtZ = 10f;

	protected override void Start()
	{
		base.Start();
		this.thisTran = this.targetCameraRootGo.transform;
	}

	protected override void InputCallBack(InputAction inAct)
	{
		if (inAct.id != InputActionID.IA_ONEPOINT_DRAG)
		{
			return;
		}
		if (!MouseButtonID.IsButton(inAct.param1, 4))
		{
			return;
		}
		Welvavex.IA_OnePointDrag dragAction = inAct as Welvavex.IA_OnePointDrag;
		Vector3 position = new Vector3(this.targetCamera.pixelWidth * 0.5f, this.targetCamera.pixelHeight * 0.5f, this.targetPtZ);
		Vector3 point = this.targetCamera.ScreenToWorldPoint(position);
		float angle = dragAction.deltaPos.y * -this.speed;
		this.targetCameraRootGo.transform.RotateAround(point, Vector3.up, angle);
	}
}
