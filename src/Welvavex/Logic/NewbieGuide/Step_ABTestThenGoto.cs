/*
 * Runs several inner steps at once and lets the first one to finish decide where the guide jumps.
 * AppendStepIn pairs each inner step with a target step index, Enter starts them all with
 * OnInStepExit as their finish callback, and the finisher's index picks the target before this
 * step exits the rest.
 */
using System;
using ZensaRix.Util;

namespace Welvavex.Logic.NewbieGuide
{
    public class Step_ABTestThenGoto : Step
    {
        System.Collections.Generic.List<Step> inSteps = new System.Collections.Generic.List<Step>();
        System.Collections.Generic.List<int> gotoIdxes = new System.Collections.Generic.List<int>();
        /// <summary>
        /// Index of the inner step that finished first. Exit skips it because it has already ended.
        /// -1 means none has finished yet.
        /// </summary>
        int passedStepIdx = -1;


        public override void Enter()
        {
            base.Enter();

            int len = inSteps.Count;
            for (int i = 0; i < len; ++i)
            {
                Step step = inSteps[i];
                if (step == null)
                    continue;

                step.onFinished = OnInStepExit;
                step.Enter();
            }
        }
        public override void Exit()
        {
            int len = inSteps.Count;
            for (int i = 0; i < len; ++i)
            {
                if (passedStepIdx != i)
                {
                    Step inStep = inSteps[i];
                    // Clearing onFinished first keeps the steps being exited from calling
                    // OnInStepExit again.
                    inStep.onFinished = null;
                    inStep.Exit();
                }
            }

            base.Exit();
        }

        public int AppendStepIn(Step inStep, int gotoIdx)
        {
            // The idx doubles as the key into gotoIdxes, so both lists must grow together.
            // Example: appending with gotos 5 and then 8 gives idx 0 and 1; if step 1 finishes
            // first, the guide jumps to step 8 of the current group.
            inStep.idx = inSteps.Count;
            inSteps.Add(inStep);
            gotoIdxes.Add(gotoIdx);

            return inStep.idx;
        }

        private void OnInStepExit(Step step)
        {
            if (0 > step.idx || step.idx >= gotoIdxes.Count)
            {
                Logger.Assert(false, "error! Step_ABTestThenGoto inStep and gotoIdxes not match!");
                return;
            }

            int gotoIdx = gotoIdxes[step.idx];
            passedStepIdx = step.idx;
            ChangeToStep(GetGuideIdx(), GetGroupIdx(), gotoIdx);
            Exit();
        }
    }
}
