/*
 * Declares a step manager that holds steps in indexed groups, plays or stops them, jumps to a
 * group and step, and reports back through registered callbacks.
 */
using UnityEngine;
using ZensaRix.Util;

namespace Welvavex.Logic.NewbieGuide
{
    public interface IStepMgr
    {
        void Play();
        void Stop();

        // 增加一个步骤组，返回组索引
        int AppendGroup();
        // 增加一个步骤，返回步骤索引
        int AppendStep(IStep step, int idx = -1);

        void RegisterStepFinishedCB(Void_Void cb);
        void RegisterStepGotoCB(Void_Int_Int_Int cb);
        void RegisterGetGuideIdxCB(Int_Void cb);

        // 跳转到指定的组和步骤
        void GotoStep(int grpIdx, int stepIdx);
    }
}
