/*
 * Brain action that idles for a random interval. Enabling starts it in Running. The first update
 * marks Done and sets a random update frequency, and the update after that reports completion.
 */
using System;
using UnityEngine;

namespace Welvavex.Logic.Role.Brain.State.Action
{
    public class ActionWaitRandomTime : ActionBase
    {

        public ActionWaitRandomTime()
        {
        }
        public override void OnEnable(bool flag)
        {
            if (flag)
            {
                state = EActionState.eRunning;
            }
            else
            {
                state = EActionState.eDone;
            }
            base.OnEnable(flag);
        }
        public override void Update()
        {
            switch (state)
            {
                case EActionState.eReady:
                    state = EActionState.eRunning;
                    break;
                case EActionState.eRunning:
                    state = EActionState.eDone;
                    WaitRandomPeriod();
                    break;
                case EActionState.eDone:
                case EActionState.eFail:
                case EActionState.eStop:
                    InvokeActionCompleteHandler();
                    break;
            }
        }

        /// <summary>
        /// 等待一个随机的周期
        /// </summary>
        private void WaitRandomPeriod()
        {
            // The int overload of Random.Range excludes 300, so the value is between 20 and 299.
            int freq = UnityEngine.Random.Range(20, 300);
            SetUpdateFreq(freq);
        }
    }
}
