/*
 * Guide step that waits delayTime milliseconds on a timer whose callback is Exit.
 */
namespace Welvavex.Logic.NewbieGuide
{
    /// <summary>
    /// 延迟：delayTime 毫秒（游戏时间）后结束
    /// </summary>
    public class Step_DelayTime : Step
    {
        public int delayTime;   //ms
        /// <summary>
        /// -1 until Enter starts the timer. Exit removes timerId whether the timer fired or the
        /// step was ended early.
        /// </summary>
        private int timerId = -1;

        public Step_DelayTime() { }
        public Step_DelayTime(int aDelayTime)
        {
            delayTime = aDelayTime;
        }
        public override void Enter()
        {
            base.Enter();
            ZensaRix.Time.TimerFactory.GetInstance().CreateAndStart(delayTime, Exit, out timerId);
        }
        public override void Exit()
        {
            ZensaRix.Time.TimerFactory.GetInstance().Remove(timerId);
            base.Exit();
        }
    }
}
