/*
 * Moves the camera root back and forth between its current pose and a fixed attack position by
 * spline flight. Awake finds the target, a child named OffensePos_Em under the CamMoveControler
 * object, and the SplineController. Successful BeginCameraAnim calls alternate direction. A
 * forward call saves the current pose into a helper object and flies to the target; the next call
 * flies back to the saved pose. Each call also sends a camera-state event.
 */
using UnityEngine;
using Welvavex.Logic.Util;
using ZensaRix.Event;
using ZensaRix.Util;
using Welvavex.Game.CameraControl;

[RequireComponent( typeof( SplineController ) )]
public class MoveCamToRootPos : CameraAnimTrigger
{
    /// <summary>
    /// Holds the CamMoveControler object only briefly inside Awake; afterwards it is the
    /// OffensePos_Em child, or null when either lookup failed, and null makes BeginCameraAnim
    /// return early.
    /// </summary>
    GameObject OffensePos_Em;
    SplineController spc = null;
    GameObject recordGo = null;
    bool forward = true;

    void Awake()
    {
        if ( null != OffensePos_Em )
        {
            return;
        }

        OffensePos_Em = GameObject.Find( "CamMoveControler" );
        if ( null == OffensePos_Em )
        {
            Logger.LogMsg( " Could not found GameObject named: CamMoveControler" );
        }
        else
        {
            Transform OffensePos_EmTrans = OffensePos_Em.transform.FindChild( "OffensePos_Em" );
            if ( null == OffensePos_EmTrans )
            {
                Logger.LogWarning( " Could not found GameObject blow CamMoveControler named: OffensePos_Em" );
            }

            OffensePos_Em = null == OffensePos_EmTrans ? null : OffensePos_EmTrans.gameObject;
        }

        spc = GetComponent( typeof( SplineController ) ) as SplineController;
    }

    public override void BeginCameraAnim( GameObject camRoot, string animName )
    {
        if ( null == OffensePos_Em )
        {
            Logger.LogWarning( "MoveCamToRootPos BeginCameraAnim OffensePos_Em is Null!" );
            return;
        }

        if ( null == spc )
        {
            Logger.LogWarning( "MoveCamToRootPos BeginCameraAnim SplineController is Null!" );
            return;
        }

        // Created once on first use and then kept; it only stores a position and rotation, and
        // serves as the spline target for the return flight.
        if ( null == recordGo )
        {
            recordGo = new GameObject( "MoveCamToRootPosRecordGo" );
            Transform transR = transform;
            recordGo.transform.position = transR.position;
            recordGo.transform.rotation = transR.rotation;
        }

        if ( forward )
        {
            // The pose is saved only when no spline move is running, so a forward call made
            // mid-flight keeps the earlier start pose instead of saving a point on the path.
            if ( false == spc.IsMoving() )
            {
                Transform transR = transform;
                recordGo.transform.position = transR.position;
                recordGo.transform.rotation = transR.rotation;
            }

            spc.TempFollowSpline( camRoot
                                , null
                                , OffensePos_Em
                                , true
                                , string.Empty
                                , false
                                , lifeTime
                                , false
                                , null
                                , true ); //攻方进入准备阶段，飞向出战位置准备开始进攻
            IEventFactory.GetInstance().SendEvent( new Event_AdjustBattleCamState( ECameraState.eEditDrag ) );
        }
        else
        {
            spc.TempFollowSpline( camRoot
                                , null
                                , recordGo
                                , true
                                , string.Empty
                                , false
                                , lifeTime
                                , false
                                , null
                                , false );
            IEventFactory.GetInstance().SendEvent( new Event_AdjustBattleCamState( ECameraState.eNone ) );
        }

        // Flips only after a move was started; the early returns above leave the direction
        // unchanged, so the next call tries the same direction again.
        forward = !forward;
    }
}
