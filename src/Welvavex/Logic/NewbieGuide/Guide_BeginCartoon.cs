/*
 * Defines guide 1 as one group holding a single Step_Cartoon.
 */
namespace Welvavex.Logic.NewbieGuide
{
    public class Guide_BeginCartoon : GuideBase
    {
        public static int GUIDE_ID = 1;

        public Guide_BeginCartoon() : base(GUIDE_ID)
        {
            stepMgr.AppendGroup();
            Step_Cartoon mStep = new Step_Cartoon();
            stepMgr.AppendStep(mStep);
        }
    }
}
