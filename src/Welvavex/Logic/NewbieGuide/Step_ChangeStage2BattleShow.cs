using Welvavex.Logic.Stage;

namespace Welvavex.Logic.NewbieGuide
{
    /// <summary>
    /// 从登录场景进入演示战斗(StageBattle_Perform)
    /// </summary>
    public class Step_ChangeStage2BattleShow : Step
    {
        public override void Enter()
        {
            base.Enter();
            // Like Step_Login2Home, only the login stage switches; elsewhere the step just ends.
            if (StageMgr.Inst().GetCurStageType() == EStageType.eStageLogin)
            {
                StageBattleFactory.SetStageBattle(StageBattle_Perform.GetInstace());
                StageLogin.GetInstance().NextStage(EStageType.eStageBattle_Perform);
            }
            Exit();
        }
        public override void Exit() { base.Exit(); }
    }
}
