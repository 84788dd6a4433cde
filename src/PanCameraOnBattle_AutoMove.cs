/*
 * Battle variant of PanCamera. It reports drags to the current stage battle and to the drag sign,
 * amplifies drag offsets and adds an inertial push when a touch is released fast. A drag is
 * reported as begun from IsInTheDelayTime the first time it is asked. It is reported as ended from
 * OnTouchEnd, or when EnableOperation turns operation off. startMove records whether a begin was
 * sent, and ReSetDelayRec clears it. Separately, an auto-move mode started by
 * PanCameraInAve_SpeedByDisWithBaseGo nudges the camera root each frame toward the current ground
 * point while a base object is set.
 */
using UnityEngine;
using Welvavex.Logic.Stage;
using ZensaRix.Util;
using Welvavex.Logic.UI;

public class PanCameraOnBattle_AutoMove : PanCamera
{
    private bool startMove = false;
    private bool autoMove = false;
    private GameObject moveBaseGo = null;
    private Vector3 curSpeed = Vector3.zero;
    private Vector3 curGroundPos = Vector3.zero;
    /// <summary>
    /// Re-armed at the end of every Update and cleared once an auto-move offset is applied, so at
    /// most one auto offset goes out per frame.
    /// </summary>
    private bool needUpdate = true;
    /// <summary>
    /// Threshold on squared length: auto-move offsets whose sqrMagnitude is at or below this value
    /// are not applied.
    /// </summary>
    private float offsetBuffer = 5;
    protected override void Awake()
    {
        base.Awake();

        isCallBackEvent = true;
    }

    //override
    protected override EPanOutType ClampOffsetPos(Vector3 srcPos, ref Vector3 offset)
    {
        return base.ClampOffsetPos(srcPos, ref offset);
    }

    /// <summary>
    /// The setCamPosSoon argument is ignored and true is always passed on. The clamp range is then
    /// rebuilt from the end and begin anchors.
    /// </summary>
    public override void ReStart(bool setCamPosSoon = true)
    {
        base.ReStart(true);
        ClampOffsetOnBattle.GetInstance().InitMoveRange(endTran.position, beginTran.position);
    }

    /// <summary>
    /// Turning operation off during a drag sends the end notifications here. autoMove and
    /// needUpdate both follow the flag.
    /// </summary>
    public override void EnableOperation(bool flag)
    {
        base.EnableOperation(flag);//on battle camera
        if (!flag && startMove)
        {
            StageBattleFactory.GetCurStageBattle().PanCameraEnd();
            DragCameraSign.GetInstance().DragCameraEnd();
        }

        autoMove = flag;
        needUpdate = flag;
    }

    /// <summary>
    /// Sends the begin notifications on the first call of a drag. If the battle disallows camera
    /// control, it returns true, so the drag is held as still in the delay and the check repeats on
    /// the next call. Once begun, it returns false for the rest of the drag.
    /// </summary>
    protected override bool IsInTheDelayTime(Vector3 touchPos)
    {
        if (!startMove)
        {
            if (StageBattleFactory.GetCurStageBattle().EnableCameraControl())
            {
                ScreenPos2GroundPos(lastTouchPos, out lastGroundPos);
                StageBattleFactory.GetCurStageBattle().PanCameraBegin(lastGroundPos, lastTouchPos);
                DragCameraSign.GetInstance().DragCameraBegin(lastGroundPos, touchPos);
            }
            else
                return true;
            startMove = true;
        }
        return false;
    }

    //use: PanCamera.OnMouseDrag
    protected override void ApplyOffset(Vector3 offset, Vector3 tempGrdPos)
    {
        // Drag offsets are scaled by 1.2, so (10, 0, 0) moves the root by (12, 0, 0). The root is
        // then turned to suit the offset.
        base.ApplyOffset(offset * 1.2f, tempGrdPos);
        CamControlCommon.RotationToSuitable(targetCameraRootGo, offset);
    }

    protected override void OnStationary()
    {
    }
    //use: PanCamera.Update
    private void MoveUpdate()
    {
    }

    //use: PanCamera.OnMouseUp
    private void MoveEnd()
    {
    }

    protected override void OnTouchEnd_Ground(Vector3 groundDelta, float deltaTime)
    {
        if (null == targetCameraRootGo)
        {
            Logger.Assert(false, "Fatal Error!   OnTouchEnd_Ground   TargetCameraRootGo is null!!!");
            return;
        }

        // Release speed is ground distance per second. Example: 6 units over 0.04 s gives 150,
        // which passes 120 and pushes the root 20 units opposite groundDelta on the ground plane,
        // clamped to the allowed range.
        float speed = groundDelta.magnitude / deltaTime;
        if (speed >= 120f)
        {
            Vector3 inertialPos = groundDelta.normalized * -1 * IntertialOffset(speed);
            inertialPos.y = 0;
            Vector3 newPos = targetCameraRootGo.transform.localPosition + inertialPos;
            ClampPos(ref newPos);
            targetCameraRootGo.transform.localPosition = newPos;
        }
    }

    /// <summary>
    /// Returns 20 whatever the speed.
    /// </summary>
    private float IntertialOffset(float deltaSpeed)
    {
        return 20;
    }

    protected override void Update()
    {
        base.Update();

        // Auto-move runs after the base update, and needUpdate is then re-armed for the next
        // frame.
        UpdatePanCameraAve();
        needUpdate = true;
    }

    /// <summary>
    /// Makes the same checks as UpdatePanCameraAve, but hands the computed step back through offset
    /// instead of applying it.
    /// </summary>
    private void UpdatePanCameraInAve(Vector3 aTempGrdPos, ref Vector3 offset)
    {
        if (!autoMove)
            return;

        if (null == moveBaseGo)
        {
            PanCameraAveEnd();
            return;
        }
        curGroundPos = aTempGrdPos;
        offset = CalCurSpeed();
        needUpdate = false;
    }

    /// <summary>
    /// Applies through base.ApplyOffset, so auto-move skips the 1.2 scale and the rotation that
    /// this class's ApplyOffset adds. A missing base object ends auto-move.
    /// </summary>
    private void UpdatePanCameraAve()
    {
        if (!autoMove || !needUpdate)
            return;

        if (null == moveBaseGo)
        {
            PanCameraAveEnd();
            return;
        }

        CalCurSpeed();
        ClampOffsetPos(targetCameraRootGo.transform.position, ref curSpeed);
        if (offsetBuffer >= curSpeed.sqrMagnitude)
        {
            return;
        }
        base.ApplyOffset(curSpeed, curGroundPos);

        needUpdate = false;
    }

    /// <summary>
    /// Gives the direction from the ground point under firstTouchPos to curGroundPos, fixed at
    /// length 0.8. Example: (2, 0, 1) to (5, 0, 5) gives (0.48, 0, 0.64). The result is zero if
    /// either point is zero, which is the state ReSetDelayRec and PanCameraAveEnd leave behind.
    /// </summary>
    private Vector3 CalCurSpeed()
    {
        Vector3 srcPos = Vector3.zero;
        if (Vector3.zero == firstTouchPos || Vector3.zero == curGroundPos)
            return Vector3.zero;
        ScreenPos2GroundPos(firstTouchPos, out srcPos);
        Vector3 speed = (curGroundPos - srcPos).normalized * 0.8f;
        curSpeed = speed;
        return speed;
    }

    //roleman move
    public void PanCameraInAve_SpeedByDisWithBaseGo(GameObject aMoveBaseGo)
    {
        // A null argument ends an active auto-move instead of starting one.
        if (null == aMoveBaseGo)
        {
            //it should not be here
            if (autoMove)
                PanCameraAveEnd();

            return;
        }

        moveBaseGo = aMoveBaseGo;
        if(!autoMove)
            autoMove = true;
    }

    public void PanCameraAveEnd()
    {
        autoMove = false;
        moveBaseGo = null;
        curGroundPos = Vector3.zero;
    }

    protected override void OnTouchEnd(Vector3 deltaTouch, float deltaTime)
    {
        // End notifications are sent only when a begin was sent for this drag.
        base.OnTouchEnd(deltaTouch, deltaTime);

        if (startMove)
        {
            if (null != StageBattleFactory.GetCurStageBattle())
                StageBattleFactory.GetCurStageBattle().PanCameraEnd();
            DragCameraSign.GetInstance().DragCameraEnd();
        }
    }

    /// <summary>
    /// Clearing startMove lets the next drag send its begin notifications again. Zeroing
    /// curGroundPos makes CalCurSpeed return zero until a new point is set.
    /// </summary>
    protected override void ReSetDelayRec()
    {
        startMove = false;
        curGroundPos = Vector3.zero;
    }
}
