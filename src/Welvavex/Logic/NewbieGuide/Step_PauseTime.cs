/*
 * Guide step that pauses or resumes time in two places together, then ends. It sets the Unity time
 * scale under the eNewBie key to 0 or 1, and pauses or resumes the battle timer in BattleData.
 */
using Welvavex.Logic.TimeClock;
using Welvavex.Logic.UData;

namespace Welvavex.Logic.NewbieGuide
{
    /// <summary>
    /// 暂停(timePauseOrRun=true)|恢复游戏时间和战斗计时
    /// </summary>
    public class Step_PauseTime : Step
    {
        public bool timePauseOrRun;

        public override void Enter()
        {
            base.Enter();
            GameClock.GetInstance().SetUnityTimeScale(EScaleTimeType.eNewBie, timePauseOrRun ? 0.0f : 1.0f);
            if (timePauseOrRun)
            {
                BattleData.GetInstance().PauseTime();
            }
            else
            {
                BattleData.GetInstance().ResumeTime();
            }
            Exit();
        }
        public override void Exit() { base.Exit(); }
    }
}
