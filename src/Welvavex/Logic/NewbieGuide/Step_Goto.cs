/*
 * Jumps the guide to a chosen step and exits in the same call. The step is given either by
 * explicit indexes or by asking a guide for its ignore target.
 */
namespace Welvavex.Logic.NewbieGuide
{
    public class Step_Goto : Step
    {
        public int stepIdx;
        public int guideIdx = -1;
        public int groupIdx = -1;
        /// <summary>
        /// Any value other than eMax makes Enter replace all three indexes with that guide's id and
        /// its ignore group and step, looked up again on every entry.
        /// </summary>
        public ENewbieGuideTask ignoreGuideId = ENewbieGuideTask.eMax;

        public Step_Goto() { }
        public Step_Goto(int aStepIdx)
        {
            guideIdx = -1; groupIdx = -1; stepIdx = aStepIdx;
            ignoreGuideId = ENewbieGuideTask.eMax;
        }
        public Step_Goto(int aGrpIdx, int aStepIdx)
        {
            guideIdx = -1; groupIdx = aGrpIdx; stepIdx = aStepIdx;
            ignoreGuideId = ENewbieGuideTask.eMax;
        }
        public Step_Goto(int aGuideIdx, int aGrpIdx, int aStepIdx)
        {
            guideIdx = aGuideIdx; groupIdx = aGrpIdx; stepIdx = aStepIdx;
            ignoreGuideId = ENewbieGuideTask.eMax;
        }
        public Step_Goto(ENewbieGuideTask eGuide)
        {
            ignoreGuideId = eGuide;
        }
        public override void Enter()
        {
            base.Enter();
            if (ignoreGuideId != ENewbieGuideTask.eMax)
            {
                GuideBase guide = NewbieGuideStepMgr.GetInstance().GetGuide((int)ignoreGuideId);
                guideIdx = guide.guideId;
                groupIdx = guide.GetIgnoreGroupIdx();
                stepIdx = guide.GetIgnoreStepIdx();
            }
            // A negative index means the current one is kept. For example, Step_Goto(3) run in
            // guide 2, group 1 calls ChangeToStep(2, 1, 3).
            int desGuideIdx = (0 <= guideIdx) ? guideIdx : GetGuideIdx();
            int desGroupIdx = (0 <= groupIdx) ? groupIdx : GetGroupIdx();
            ChangeToStep(desGuideIdx, desGroupIdx, stepIdx);
            Exit();
        }
    }
}
