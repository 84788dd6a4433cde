/*
 * Returns the battle camera controller only while the current stage is a battle or battle-perform
 * stage. In any other stage it returns null, so callers must check the result.
 */
using Welvavex.Logic.Stage;
using Welvavex.Game.CameraControl.Impl;

namespace Welvavex.Game.CameraControl
{
    public class ICameraControlerFactory
    {
        #region method
        public static ICameraControler GetInstance()
        {
            if(StageMgr.Inst().GetCurStageType() != EStageType.eStageBattle
                &&StageMgr.Inst().GetCurStageType() != EStageType.eStageBattle_Perform)
            {
                return null;
            }

            return CameraControler_Battle.GetInstance();
        }
        #endregion
    }
}
