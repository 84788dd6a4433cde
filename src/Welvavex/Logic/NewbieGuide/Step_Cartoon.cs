/*
 * Guide step that plays the first-entry story animation and passes Exit as its finish callback, so
 * the step ends when the animation does.
 */
using Welvavex.Logic.Story;

namespace Welvavex.Logic.NewbieGuide
{
    /// <summary>
    /// 开场动画：播放首次进入的剧情，播完结束
    /// </summary>
    public class Step_Cartoon : Step
    {
        public override void Enter()
        {
            base.Enter();
            StoryMgrFact.Inst().PlayAnim(EStoryChanceID.eFirstEntryAnim, Exit);
        }
        public override void Exit() { base.Exit(); }
    }
}
