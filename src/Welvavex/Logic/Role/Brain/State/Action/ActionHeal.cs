/*
 * Heals roleCommonObj.targetActor by the role's attack value while the target is alive and below
 * full health. eReady registers this action as the anim timer listener, then starts the timer and
 * attack animation through hitId. The healing itself is applied from the timer and trigger
 * callbacks, each of which heals the stored target. eRunning only watches for the target to
 * vanish, die or reach full health. eDone plays idle and reports completion, or in replay clears
 * the timers and detaches Update.
 */
using UnityEngine;
using ZensaRix.Util;
using System.Collections.Generic;

using Welvavex.Logic.Role.Anim;
using Welvavex.Logic.Role.CoDef;

namespace Welvavex.Logic.Role.Brain.State.Action
{
    /// <summary>
    /// 治疗
    /// </summary>
    public class ActionHeal : ActionBase, IOnAnimTimerListener
    {
        #region variables
        /// <summary>
        /// Refreshed from roleCommonObj each time eReady runs. The callbacks heal whatever this
        /// field holds, and they skip healing when it is null.
        /// </summary>
        private ITargetActor targetActor;

        /// <summary>
        /// Timer ids start at -1. StartTimer, StopTimer and ClearTimer pass both ids to animTimer
        /// whatever their current values.
        /// </summary>
        int interId = -1;
        /// <summary>
        /// Passed by ref to StartTimerAndAnim so it can receive the id of the timer that drives the
        /// heal.
        /// </summary>
        int hitId = -1;
        #endregion variables

        #region methods

        /// <summary>
        /// Initializes a new instance of the <see cref="Ld.Logic.Role.Brain.State.Action.ActionHeal" /> class.
        /// </summary>
        public ActionHeal()
            : base()
        {
        }

        /// <summary>
        /// Ons the enable.
        /// </summary>
        /// <param name="flag">If set to <c>true</c> flag.</param>
        public override void OnEnable(bool flag)
        {
            if (flag)
            {
                this.state = EActionState.eReady;
            }
            else
            {
                this.state = EActionState.eDone;
            }

            base.OnEnable(flag);
        }

        /// <summary>
        /// 每一帧自行刷新
        /// </summary>
        public override void Update()
        {
            switch (this.state)
            {
                #region eReady

                case EActionState.eReady:
                    // Registers this action as the listener only once, so re-entering eReady does
                    // not add it again.
                    if (!this.HasAnimTimerListener())
                    {
                        this.SetAnimTimerListener(this);
                    }

                    this.targetActor = this.roleCommonObj.targetActor;

                    if (null == this.targetActor)
                    {
                        this.state = EActionState.eDone;
                    }
                    else if (null != this.targetActor && this.targetActor.IsAlive() && !this.targetActor.IsHpFull())
                    {
                        this.StartTimerAndAnim(ref hitId, EPlayAnimType.eStartAttack);
                        state = EActionState.eRunning;
                        // After starting, the end conditions are checked at frequency 5.
                        SetUpdateFreq(5);
                    }
                    else
                    {
                        this.state = EActionState.eDone;
                    }

                    break;

                #endregion eReady

                #region eRunning

                case EActionState.eRunning:
                    // Any one of the three conditions ends the action and restores frequency 1 for
                    // the finishing tick.
                    if (null == this.targetActor || !this.targetActor.IsAlive() || this.targetActor.IsHpFull())
                    {
                        this.state = EActionState.eDone;
                        SetUpdateFreq(1);
                    }
                    break;

                #endregion eRunning

                #region eDone

                case EActionState.eDone:
                case EActionState.eFail:
                case EActionState.eStop:
                    // Idle is sent before completion or detach, so the attack animation does not
                    // carry on past the end.
                    SendMessage(EPlayAnimType.eIdle);
                    if (is_replay)
                    {
                        // Timers are cleared only in replay; the normal path leaves them to the
                        // completion handler's owner.
                        this.ClearTimer();
                        roleCommonObj.roleMonoHandler.DetachUpdate(this.Update);
                    }
                    else
                    {
                        InvokeActionCompleteHandler();
                    }
                    break;

                #endregion eDone
            }
        }

        #region IOnAnimTimerListener 接口方法

        /// <summary>
        /// Raises the timer start event.
        /// </summary>
        public bool OnTimerStart()
        {
            // Returns true when a heal was applied and false when there is no target.
            if (null != this.targetActor)
            {
                // The heal amount is the role's attack property, applied as an eNormal heal.
                this.targetActor.OnHeal(this.roleCommonParam.property.attack, EAttackType.eNormal);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Raises the soldier timer callback.
        /// </summary>
        public override void OnSoldierTimerCallBack()
        {
            if (null != this.targetActor)
            {
                this.targetActor.OnHeal(this.roleCommonParam.property.attack, EAttackType.eNormal);
            }
            // After each soldier heal, eStartAttack is replayed with animParam so the next cycle
            // runs.
            SendMessage(EPlayAnimType.eStartAttack, -1, animParam, null);
        }
        public override void OnHeroTimerCallBack()
        {
            if (null != animTimer)
            {
                // The hero timer callback restarts the interId timer and replays the animation;
                // the hero heal itself comes from OnHeroTriggerCallBack.
                animTimer.Start(interId);
            }
            SendMessage(EPlayAnimType.eStartAttack, -1, animParam, null);
        }
        public override void OnBuildingTimerCallBack()
        {

        }
 
        /// <summary>
        /// 清理Timer
        /// </summary>
        public void ClearTimer()
        {
            // Stops both timers before removing them, so neither fires after removal.
            if (null != this.animTimer)
            {
                this.animTimer.Stop(hitId);
                this.animTimer.Stop(interId);

                this.animTimer.Remove(hitId);
                this.animTimer.Remove(interId);
            }
        }

        /// <summary>
        /// 开始报时器
        /// </summary>
        public override void StartTimer()
        {
            if (null != this.animTimer)
            {
                this.animTimer.Start(hitId);
                this.animTimer.Start(interId);
            }
        }

        /// <summary>
        /// 停止报时器
        /// </summary>
        public void StopTimer()
        {
            // Unlike ClearTimer, this keeps both timers registered so StartTimer can run them
            // again.
            if (null != this.animTimer)
            {
                this.animTimer.Stop(hitId);
                this.animTimer.Stop(interId);
            }
        }

        public override void OnHeroTriggerCallBack()
        {
            if (null != this.targetActor)
            {
                this.targetActor.OnHeal(this.roleCommonParam.property.attack, EAttackType.eNormal);
            }
        }
        #endregion IOnAnimTimerListener 接口方法

        #endregion methods
    }
}
