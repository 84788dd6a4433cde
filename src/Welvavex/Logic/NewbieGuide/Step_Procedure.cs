/*
 * Runs the procedure delegate synchronously if one is set, and ends the step right after it
 * returns, so nothing waits on later work.
 */
using ZensaRix.Util;

namespace Welvavex.Logic.NewbieGuide
{
    /// <summary>
    /// 过程， 对于某些情况下已经不需要引导动画，默默执行一些操作，被跳过引导的引导，那么这个类就派上用场了
    /// </summary>
    public class Step_Procedure : Step
    {
        public Void_Void procedure;
        public override void Enter()
        {
            base.Enter();
            if (procedure != null)
            {
                procedure();

            }
            Exit();
        }
        public override void Exit() { base.Exit(); }
    }
}
