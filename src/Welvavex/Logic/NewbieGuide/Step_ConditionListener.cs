using ZensaRix.Util;

namespace Welvavex.Logic.NewbieGuide
{
    public class Step_ConditionListener : Step
    {
        /// <summary>
        /// Polling interval passed to the timer, 200 by default.
        /// </summary>
        public int duration = 200;//设置循环时间
        public Bool_Void conditionCheckCB;//条件判断回掉
        private int timeId = -1;
        public override void Enter()
        {
            // Without a condition there is nothing to wait for, so the step finishes at once.
            if (conditionCheckCB == null)
            {
                Exit();
                return;
            }
            // The repeating timer stays alive until the step exits.
            ZensaRix.Time.TimerFactory.GetInstance().CreateAndStart(duration, OnTimeCB, out timeId, true, true, false);
        }
        private void OnTimeCB()
        {
            if (conditionCheckCB())
            {
                Exit();
            }
        }
        public override void Exit()
        {
            // Stops the polling, also when the step is left from outside, e.g. by another branch.
            ZensaRix.Time.TimerFactory.GetInstance().Remove(timeId);
            base.Exit();
        }
    }
}
