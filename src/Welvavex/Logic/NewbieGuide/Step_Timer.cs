/*
 * Starts a timer that calls CB after interval milliseconds and ends the step straight away, so the
 * guide does not wait for it.
 */
using ZensaRix.UI;
using ZensaRix.Util;
using Welvavex.Logic.Util;

namespace Welvavex.Logic.NewbieGuide
{
    /// <summary>
    /// 倒计时
    /// </summary>
    public class Step_Timer : Step
    {
        public int interval = 0;    //ms
        public Void_Void CB;
        public override void Enter()
        {
            base.Enter();
            // The timer id is kept only in this local, so this step cannot cancel the timer later.
            int TaskID = 0;
            ZensaRix.Time.TimerFactory.GetInstance().CreateAndStart(interval, delegate (){
                if(CB!=null)
                    CB();
            }, out TaskID, false, false, true);

            Exit();
        }
        public override void Exit() { base.Exit(); }
    }
}
