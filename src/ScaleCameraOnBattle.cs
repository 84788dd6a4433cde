/*
 * Battle variant of ScaleCamera. Every scale offset first pauses the battle camera controller,
 * then applies as in the base class.
 */
using UnityEngine;
using Welvavex.Logic.Stage;
using Welvavex.Logic.BattleTeam.Imple;
using Welvavex.Logic.BattleTeam;

public class ScaleCameraOnBattle : ScaleCamera
{
    protected override void ApplyOffset(Vector3 offset, Vector3 tempGrdPos)
    {
        Welvavex.Game.CameraControl.Impl.CameraControler_Battle.GetInstance().Pause(true, true);
        base.ApplyOffset(offset, tempGrdPos);
    }
}
