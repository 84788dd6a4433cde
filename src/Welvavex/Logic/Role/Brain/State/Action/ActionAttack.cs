/*
 * Runs a unit's attack loop against roleCommonObj.targetActor, with separate timing for heroes,
 * soldiers and buildings. eReady copies the group's attack speed, builds timers through ActionBase
 * and starts the attack animation. eRunning keeps facing the target and returns to eReady through
 * CheckReFresh when the attack speed changes. Damage goes through brain.Attack, from TriggerAttack
 * (the hit-point event or the hero trigger timer) or from the building timer, and an attack
 * returning 0 raises the killer callback. The action is its own anim timer listener, so base
 * callbacks and ClearTimer land here.
 */
using ZensaRix.Time;
using ZensaRix.Util;
using Welvavex.Logic.Role.Anim;
using Welvavex.Logic.Role.CoDef;
using UnityEngine;
using Logger = ZensaRix.Util.Logger;

namespace Welvavex.Logic.Role.Brain.State.Action
{
	/*
	 * 攻击主动触发
	 * 注：若有自动攻击触发
	 */
	public class ActionAttackParam : ActionParameterBase
	{
		/// <summary>
		/// eBuilding is 1, so eSimple is 2 and eNone is 3; eBuilding skips facing the target, and
		/// eSimple skips the per-update position refresh.
		/// </summary>
		public enum EType
		{
			eBuilding = 1,
			eSimple,
			eNone
		}
		public EType attackType = EType.eNone;
	}

	public class ActionAttack : ActionBase, IOnAnimTimerListener
	{
		ITargetActor targetActor;
		/// <summary>
		/// Starts true, so SetTargetPos does not restart the animation until the done branch has
		/// set it false.
		/// </summary>
		bool isAttacking = true;
		/// <summary>
		/// -1 means no timer; StartAttackAnim builds new timers only when both ids are -1.
		/// </summary>
		int totalId = -1;
		int hitId = -1;

		ActionAttackParam param;

		/// <summary>
		/// Blocks a second damage application within the same swing; StartHeroAttack clears it.
		/// </summary>
		bool heroAttackOnce = false;
		EAttackResult atkRst = EAttackResult.eNone;

        /// <summary>
        /// Raised in the constructor and lowered in the finalizer, so it also counts instances not
        /// yet collected.
        /// </summary>
        static int CountC = 0;

		public ActionAttack()
		{
            CountC++;
		}

		~ActionAttack()
		{
            CountC--;
        }

		public override void SetParameter(ActionParameterBase param)
		{
			this.param = (ActionAttackParam)param;
		}

		public override void OnEnable(bool flag)
		{
			if (flag)
			{
				state = EActionState.eReady;
				//清除旧有事件机制
				ClearNervousEvent("HitPoint");
				// The registration comes after the clear, so the handler just added is not itself
				// removed.
				RegiesterNervousEvent("HitPoint", new Void_Object(OnReceiveHitPointMsg));
				atkRst = EAttackResult.eNone;
			}
			else
			{
				state = EActionState.eDone;
			}
			base.OnEnable(flag);
		}

		public override void Update()
		{
			if (roleCommonObj.roleMonoHandler.DebugID == RoleMonoHandler.MatchDebugID)
			{
				RoleMonoHandler.MatchDebugID = roleCommonObj.roleMonoHandler.DebugID;
			}

			switch (state)
			{
				case EActionState.eReady:
					{
						totalId = -1;
						hitId = -1;

						heroAttackOnce = false;
						targetActor = roleCommonObj.targetActor;

						// ActionBase.OnEnable drops the listener on every enable, so it is set
						// again here before any timer is built.
						if (!HasAnimTimerListener())
						{
							SetAnimTimerListener(this);
						}

						if (roleCommonObj.centerFlag != null && roleCommonObj.centerFlag.GetProperty() != null)
						{
							// This copy is the baseline that CheckReFresh compares against on each
							// running update.
							roleCommonParam.property.attackSpeed = roleCommonObj.centerFlag.GetProperty().attackSpeed;
						}

						if (targetActor == null || !targetActor.IsAlive())
						{
							state = EActionState.eDone;
						}
						else
						{
							StartAttackAnim();

							if (null != targetActor.GetGameObject())
							{
								LookAtTargetPos(targetActor.GetGameObject().transform);
							}
							state = EActionState.eRunning;
							SetUpdateFreq(1);
						}
					}
					break;

				case EActionState.eRunning:
					{
						if (targetActor != null && targetActor.IsAlive())
						{
							if (param.attackType != ActionAttackParam.EType.eSimple)
							{
								// For non-simple attacks, the target's position is copied each
								// update; SetTargetPos restarts the animation only if isAttacking
								// was cleared.
								roleCommonParam.targetPos = targetActor.GetPosition();
								SetTargetPos(roleCommonParam.targetPos);
							}
							if (null != targetActor.GetGameObject())
							{
								LookAtTargetPos(targetActor.GetGameObject().transform);
							}
						}

						CheckReFresh();
					}
					break;

				case EActionState.eDone:
				case EActionState.eFail:
				case EActionState.eStop:
					{
						SetUpdateFreq(1);
						SendMessage(EPlayAnimType.eOnlyIdle);
						isAttacking = false;
						heroAttackOnce = false;
                        // In replay, the update hook is detached instead of raising completion.
                        if (is_replay)
                        {
                            ClearTimer();
                            roleCommonObj.roleMonoHandler.DetachUpdate(Update);
                        }
                        else
                        {
                            ClearTimer();
                            InvokeActionCompleteHandler();
                        }                        
					}
					break;
				default:
					break;
			}
		}

		public bool CheckReFresh()
		{
			// Example: the group's attack speed changes from 50 to 60; the timers are removed, the
			// animation is stopped and the state goes back to eReady, so the next Update resets
			// both ids and rebuilds the timers at the new speed.
			if (!Mathf.Approximately(roleCommonObj.centerFlag.GetProperty().attackSpeed, roleCommonParam.property.attackSpeed))
			{
				ClearTimer();

				if (roleCommonObj.animMgr != null)
				{
					roleCommonObj.animMgr.Stop();
				}

				state = EActionState.eReady;
				return true;
			}
			return false;
		}


		public override void StartTimer()
		{
			if (null != animTimer)
			{
				if (-1 != totalId)
				{
					// Only the total timer is started here; heroes get their hit timer through
					// StartHeroAttack.
					TimerFactory.GetInstance().Start(totalId);
				}

				if (roleCommonParam != null && roleCommonParam.property != null && roleCommonParam.property.isHero)
				{
					StartHeroAttack(true);
				}
			}
		}

		public override void OnHeroTimerCallBack()
		{
			if (null != animTimer)
			{
				StartHeroAttack(true);
			}
		}

		public override void OnSoldierTimerCallBack()
		{
			// Each soldier timer period replays the attack animation with the parameters set when
			// the timer was built.
			SendMessage(EPlayAnimType.eStartAttack, -1, animParam);
		}

		public override void OnBuildingTimerCallBack()
		{
			//目标无效，结束攻击动作
			if (targetActor == null || !targetActor.IsAlive())
			{
				state = EActionState.eDone;
				SetUpdateFreq(1);
				return;
			}
			else
			{
				// With a valid target but no total timer, a missing brain or a dead attacker, only
				// a warning is logged and no animation is sent.
				if (-1 == totalId || roleCommonObj == null || roleCommonObj.brain == null || !roleCommonObj.thisActor.IsAlive())
				{
					Logger.LogWarning(" ActionAttack BuildingTimerCallBack failed! ");
					return;
				}

				float damage = Attack();
				if (0 == damage)
				{
					InvokeOnIAmKillerCb();
				}
			}
			SendMessage(EPlayAnimType.eStartAttack, -1, animParam);
		}

		public override void OnHeroTriggerCallBack()
		{
			// The hit lands first, then StartHeroAttack(false) starts the next swing unless the
			// total timer is still running.
			TriggerAttack();
			StartHeroAttack(false);
		}

		public void StopTimer()
		{
			if (null != animTimer)
			{
				animTimer.Stop(hitId);
				animTimer.Stop(totalId);
			}
		}

		public void ClearTimer()
		{
			if (null != animTimer)
			{
				// Removal discards the timers, unlike StopTimer; ActionBase calls this through the
				// listener on enable and on completion.
				animTimer.Remove(hitId);
				animTimer.Remove(totalId);
			}
		}

		void StartHeroAttack(bool forceStart)
		{
			// An attack speed of 0.01 or less ends here, so no hit timer or animation starts.
			if (roleCommonParam != null && roleCommonParam.property != null && targetActor != null && 0.01f >= roleCommonParam.property.attackSpeed)
			{
				return;
			}

			if (!forceStart && -1 != totalId && animTimer.IsRunning(totalId))
			{
				return;
			}

			{
				if (!animTimer.IsRunning(hitId))
				{
					animTimer.Start(hitId);
				}
			}

			heroAttackOnce = false;
            // Stored in atkRst so the later brain.Attack call uses the same result that the chosen
            // animation shows.
            atkRst = PropertyUtil.GetAttackResult(roleCommonObj.centerFlag.roleCommonParam.property, targetActor.GetCenterFlag().GetProperty());

            animParam.animName = PropertyUtil.GetAttackAnimName(atkRst);
            
			SendMessage(EPlayAnimType.eStartAttack, -1, animParam);		//为了让英雄攻击的时候知道是什么结果给一个参数，让animation可以区分
		}

		void TriggerAttack()
		{
			//目标无效，结束攻击动作
			if (targetActor == null || roleCommonObj == null || !roleCommonObj.thisActor.IsAlive())
			{
				return;
			}

			// Both the HitPoint event and the hero trigger timer call this method; the flag lets
			// only the first of them deal damage per swing.
			if (heroAttackOnce)
			{
				return;
			}

			float damage = Attack();
			if (0 == damage)
			{
				InvokeOnIAmKillerCb();
			}
			heroAttackOnce = true;

			if (targetActor == null || !targetActor.IsAlive())
			{
				state = EActionState.eDone;
				SetUpdateFreq(1);
				return;
			}
		}

		void OnReceiveHitPointMsg(object data)
		{
			// A disabled action unregisters this handler on its first event and ignores that
			// event.
			if (!IsEnabled())
			{
				UnRegiesterNervousEvent("HitPoint", OnReceiveHitPointMsg);
				return;
			}

			TriggerAttack();
		}

		float Attack()
		{
            return roleCommonObj.brain.Attack(targetActor,atkRst);
        }

		void SetTargetPos(Vector3 targetPos)
		{
			if (!isAttacking)
			{
				isAttacking = true;

				StartAttackAnim();
			}
		}

		public void StartAttackAnim()
		{
			if (totalId == -1 && hitId == -1)
			{
				// Heroes get a hit timer in hitId, soldiers a total timer in totalId, and
				// buildings go through the building variant.
				if (param.attackType != ActionAttackParam.EType.eBuilding)
				{
					if (roleCommonParam != null && roleCommonParam.property != null && roleCommonParam.property.isHero)
					{
						StartHeroTimerAndAnim(ref totalId, ref hitId, EPlayAnimType.eStartAttack);
					}
					else
					{

						StartTimerAndAnim(ref totalId, EPlayAnimType.eStartAttack);
					}
				}
				else
				{
					StartBuildingTimerAndAnim(ref totalId, EPlayAnimType.eStartAttack);
				}
			}

			StartTimer();
		}

		void LookAtTargetPos(Transform targetTran)
		{
			if (null == targetTran)
			{
				return;
			}

			// Buildings never rotate toward the target.
			if (param.attackType == ActionAttackParam.EType.eBuilding)
			{
				return;
			}

			// Flattens the target's height to this unit's height before LookAt so the unit only
			// turns around the vertical axis. The target's transform is left untouched.
			Vector3 posT = targetTran.position;

			roleCommonObj.go.transform.LookAt(new Vector3(posT.x, roleCommonObj.go.transform.position.y, posT.z));
		}
	}
}
