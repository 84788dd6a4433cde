using System.Collections.Generic;
using ZensaRix.Util;

namespace Welvavex.Logic.NewbieGuide
{
    /// <summary>
    /// Runs a guide's steps in order: group by group, step by step. A step's Exit moves on to the
    /// next step, the end of a group goes on with the next group, and the end of the last group
    /// reports the guide as finished. Only the step running now can move the guide on, so a late
    /// Exit of an earlier step is ignored.
    /// </summary>
    public class StepMgrImpl : IStepMgr
    {
        private List<List<Step>> groups = new List<List<Step>>();
        private Step curStep;
        private int curGroupIdx = -1;
        private int curStepIdx = -1;

        private Void_Void stepFinishedCB;
        private Void_Int_Int_Int stepGotoCB;
        private Int_Void getGuideIdxCB;

        public void Play()
        {
            Stop();
            Run(0, 0);
        }

        /// <summary>
        /// Exits the running step without moving on, so it drops what it listens to.
        /// </summary>
        public void Stop()
        {
            Step step = curStep;
            curStep = null;
            if (null != step)
            {
                step.Exit();
            }
        }

        public int AppendGroup()
        {
            groups.Add(new List<Step>());
            return groups.Count - 1;
        }

        /// <summary>
        /// Adds the step to the last group, at idx or (idx -1, ScriptRetType.CONTINUE) at its end.
        /// </summary>
        public int AppendStep(IStep step, int idx = -1)
        {
            Step s = step as Step;
            if (null == s)
            {
                Logger.Assert(false, "error! AppendStep needs a Step");
                return -1;
            }
            if (0 == groups.Count)
            {
                AppendGroup();
            }
            int grpIdx = groups.Count - 1;
            List<Step> group = groups[grpIdx];
            if (0 > idx || idx > group.Count)
            {
                idx = group.Count;
            }
            group.Insert(idx, s);
            for (int i = idx; i < group.Count; ++i)
            {
                group[i].idx = i;
            }
            s.groupIdx = grpIdx;
            s.mgr = this;
            s.onFinished = OnStepFinished;
            return idx;
        }

        public void RegisterStepFinishedCB(Void_Void cb)
        {
            stepFinishedCB = cb;
        }

        public void RegisterStepGotoCB(Void_Int_Int_Int cb)
        {
            stepGotoCB = cb;
        }

        public void RegisterGetGuideIdxCB(Int_Void cb)
        {
            getGuideIdxCB = cb;
        }

        public void GotoStep(int grpIdx, int stepIdx)
        {
            Run(grpIdx, stepIdx);
        }

        public int GetGuideIdx()
        {
            return (null != getGuideIdxCB) ? getGuideIdxCB() : -1;
        }

        public void ChangeToStep(int guideIdx, int grpIdx, int stepIdx)
        {
            if (null != stepGotoCB)
            {
                stepGotoCB(guideIdx, grpIdx, stepIdx);
            }
        }

        private void OnStepFinished(Step step)
        {
            if (step != curStep)
            {
                return;
            }
            Run(curGroupIdx, curStepIdx + 1);
        }

        private void Run(int grpIdx, int stepIdx)
        {
            grpIdx = (0 > grpIdx) ? 0 : grpIdx;
            stepIdx = (0 > stepIdx) ? 0 : stepIdx;
            // Past the end of a group the next group starts at its first step.
            while (grpIdx < groups.Count && stepIdx >= groups[grpIdx].Count)
            {
                ++grpIdx;
                stepIdx = 0;
            }
            if (grpIdx >= groups.Count)
            {
                curStep = null;
                if (null != stepFinishedCB)
                {
                    stepFinishedCB();
                }
                return;
            }
            curGroupIdx = grpIdx;
            curStepIdx = stepIdx;
            curStep = groups[grpIdx][stepIdx];
            curStep.Enter();
        }
    }
}
