namespace Welvavex.Logic.NewbieGuide
{
    public delegate void Void_Step(Step step);

    /// <summary>
    /// Base of the Step_* classes. Enter starts the step and the step calls Exit once it is done;
    /// Exit reports the step to onFinished, which the step manager (or an enclosing step such as
    /// Step_ABTestThenGoto) sets. A step entered on its own (new Step_X { ... }.Enter()) has no
    /// onFinished, so its Exit only cleans up.
    /// </summary>
    public class Step : IStep
    {
        /// <summary>
        /// Position of the step in its group, set by the step manager when it is appended.
        /// </summary>
        public int idx = -1;
        public Void_Step onFinished;

        internal int groupIdx = -1;
        internal StepMgrImpl mgr;

        public virtual void Enter()
        {
        }

        public virtual void Exit()
        {
            if (onFinished != null)
            {
                onFinished(this);
            }
        }

        /// <summary>
        /// Id of the guide this step belongs to, -1 outside a guide.
        /// </summary>
        protected int GetGuideIdx()
        {
            return (null != mgr) ? mgr.GetGuideIdx() : -1;
        }

        protected int GetGroupIdx()
        {
            return groupIdx;
        }

        /// <summary>
        /// Jumps to a step of this guide or of another one (see GuideBase.OnStepGoto).
        /// </summary>
        protected void ChangeToStep(int guideIdx, int groupIdx, int stepIdx)
        {
            if (null != mgr)
            {
                mgr.ChangeToStep(guideIdx, groupIdx, stepIdx);
            }
        }
    }
}
