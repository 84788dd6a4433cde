/*
 * Base for role actions: it holds the state, the enabled and replay flags, the update rate and the
 * completion callback. It also builds attack timers for a subclass that sets itself as anim timer
 * listener. Subclasses drive their state machine from Update and finish by calling
 * InvokeActionCompleteHandler. That call needs AttachActionCompleteCallBack first, since the
 * delegate is invoked without a null check. OnEnable drops the listener each time, so it must be
 * set again before the timer builders, which return early without one.
 */
using ZensaRix.Time;
using ZensaRix.Util;
using Welvavex.Logic.Role.Anim;
using Welvavex.Logic.Role.CoDef;
using UnityEngine;
using Logger = ZensaRix.Util.Logger;

namespace Welvavex.Logic.Role.Brain.State.Action
{
	public abstract class ActionParameterBase
	{
		protected ActionParameterBase() { }
	}

	public abstract class ActionBase : RoleComponentBase
	{
		public event ActionCompleteDelegate actionCompleteDelegate;
		protected IOnAnimTimerListener onAnimTimerListener;

		protected EActionState state;
		bool isEnabled = false;

		protected ERoleAction actionType;
		protected bool is_replay;
		protected ITimer animTimer = TimerFactory.GetInstance();
		protected PlayAnimParam animParam = new PlayAnimParam();
		int updateFreq = 1;
		float timeUpdateFreq = 1;
		float timeUpdateFreqRatio = 33;

		public ActionBase()
		{
		}

		public void SetActionType(ERoleAction a)
		{
			actionType = a;
		}

		public ERoleAction GetActionType()
		{
			return actionType;
		}

		public void SetReplay(bool b)
		{
			is_replay = b;
		}

		public bool GetReplay()
		{
			return is_replay;
		}

		public virtual void Update()
		{ }

		public virtual bool IsJumpLable()
		{
			return false;
		}

		public virtual void SetParameter(ActionParameterBase param)
		{ }

		public EActionState GetState()
		{
			return state;
		}

		public virtual void SetUpdateFreq(int freq)
		{
			updateFreq = freq;
			// Example: SetUpdateFreq(5) gives timeUpdateFreq = 5 × 33 = 165.
			timeUpdateFreq = updateFreq * timeUpdateFreqRatio;
		}

		public int GetUpdateFreq()
		{
			return updateFreq;
		}

		public float GetTimeUpdateFreq()
		{
			return timeUpdateFreq;
		}

		public virtual void OnEnable(bool flag)
		{
			isEnabled = flag;
			if (flag)
			{
				// Each enable restores the update rate to 1 before the subclass's own setup runs.
				SetUpdateFreq(1);
			}

			// The listener's timers are removed and the listener is cleared on both enable and
			// disable.
			if (onAnimTimerListener != null)
			{
				onAnimTimerListener.ClearTimer();
				onAnimTimerListener = null;
			}

			// The knock component is reset only when the actor exists and is alive.
			if (null != roleCommonObj && null != roleCommonObj.thisActor  && roleCommonObj.thisActor.IsAlive() && null != roleCommonObj.brain.knock)
			{
				roleCommonObj.brain.knock.ReSet();
			}
		}

		public bool IsEnabled()
		{
			return isEnabled;
		}

		public void InvokeActionCompleteHandler()
		{
			if (onAnimTimerListener != null)
			{
				onAnimTimerListener.ClearTimer();
			}
			actionCompleteDelegate();
		}

		public void AttachActionCompleteCallBack(ActionCompleteDelegate cb)
		{
			// Assignment replaces any earlier callback rather than adding to it.
			actionCompleteDelegate = cb;
		}

		protected void SendMessage(EPlayAnimType msg, int extension_para = -1
			, PlayAnimParam animParam = null, GameObject go = null)
		{
			// Without an animation manager, the message is dropped.
			if (null != roleCommonObj && null != roleCommonObj.animMgr)
			{
				roleCommonObj.animMgr.Exec_msg(msg, extension_para, animParam);
			}
		}

		protected bool IsPlaying(EPlayAnimType msg)
		{
			if (null != roleCommonObj && null != roleCommonObj.animMgr)
			{
				return roleCommonObj.animMgr.IsPlaying(msg);
			}
			return false;
		}

		protected void SetAnimTimerListener(IOnAnimTimerListener aOnAnimTimerListener)
		{
			onAnimTimerListener = aOnAnimTimerListener;
		}

		protected bool HasAnimTimerListener()
		{
			return !(null == onAnimTimerListener);
		}

		/**
        *   英雄技能施放计时器生成器（包含采集数据后判断）
        */
		protected void StartHeroTimerAndAnim(ref int totalId, ref int hitId, EPlayAnimType animName, ETeamType type = ETeamType.eHero)
		{
			StartTimerAndAnim(ref totalId, ref hitId, animName, type);
		}

		protected void StartTimerAndAnim(ref int totalId, EPlayAnimType animName)
		{
			int hitId = -1;
			StartTimerAndAnim(ref totalId, ref hitId, animName, ETeamType.eSoldier);
		}
		protected void StartBuildingTimerAndAnim(ref int totalId, EPlayAnimType animName)
		{
			int hitId = -1;
			StartTimerAndAnim(ref totalId, ref hitId, animName, ETeamType.eBuilding);
		}

		/**
		*   计时器生成器（包含采集数据后判断）
		*/
		void StartTimerAndAnim(ref int totalId, ref int aHitId, EPlayAnimType animName, ETeamType teamType = ETeamType.eSoldier)
		{
			if (null == onAnimTimerListener)
			{
				Logger.LogMsg("onAnimTimerCallBack is null!!!!");
				return;
			}

			if (null == onAnimTimerListener)
			{
				Logger.LogMsg("onAnimTimerCallBack is null!!!!");
				return;
			}

			// A zero attack speed returns before any timer is created and before the division
			// below.
			if (Mathf.Abs(roleCommonParam.property.attackSpeed) <= float.Epsilon)
			{
				return;
			}

			// Example: an attackSpeed of 50 gives 2 seconds, so a 2000 ms period.
			float totalDuration = 100.0f / roleCommonParam.property.attackSpeed;
			float scaleRatio = 1.0f;
			int millisecs = -1;
			if (null != roleCommonObj.animMgr)
			{
				float hitDuration = roleCommonObj.animMgr.GetAnimTime(animName);
				// The hero branch runs only when GetAnimTime returns something other than -1.
				if (ETeamType.eHero == teamType && -1 != hitDuration)
				{
					float finishDuration = totalDuration - hitDuration;

					int hitMillisecs = (int)(hitDuration * 1000);

					if (Logger.Assert(null != animTimer, " actionBase animTimer is Null! "))
					{
						// Example with attackSpeed 50: a 0.5 s hit animation leaves 1.5 s, so the
						// hit timer runs 2000 ms; a 3 s animation leaves a negative remainder, so
						// the timer uses 3000 ms instead.
						if (finishDuration <= 0)
						{
							hitMillisecs = (int)(totalDuration * 1000);
							animTimer.Create((int)(hitDuration * 1000), OnHeroTriggerCallBack, out aHitId, true, false, true);
						}
						else
						{
							millisecs = (int)(totalDuration * 1000);

							animTimer.Create(millisecs, OnHeroTriggerCallBack, out aHitId, true, false, true);
						}

						if (animParam == null)
						{
							animParam = new PlayAnimParam();
						}
						animParam.animFpsRatio = scaleRatio;
						animParam.mode = EPlayMode.eOnce;
					}
				}
				else if (ETeamType.eSoldier == teamType)
				{
					float finishDuration = totalDuration - hitDuration;

					if (animParam == null)
					{
						animParam = new PlayAnimParam();
					}
					animParam.animFpsRatio = 1.0f;

					if (null != animTimer)
					{
						if (finishDuration <= 0)
						{
							// Example: an attackSpeed of 200 gives 0.5 s; a 0.8 s animation leaves
							// -0.3, so the fps ratio becomes GetAnimFrameFps divided by 0.5.
							scaleRatio = roleCommonObj.animMgr.GetAnimFrameFps(animName) / totalDuration;
							animParam.animFpsRatio = scaleRatio;
						}

						millisecs = (int)(totalDuration * 1000);
						// The callback is a virtual method group, so an override such as
						// ActionAttack's runs directly; the forwarding bodies below serve
						// subclasses that don't override it.
						animTimer.Create(millisecs, OnSoldierTimerCallBack, out totalId, true, false, false);
						animParam.LongRandAttackTime = totalDuration;
					}


				}
				else if (ETeamType.eBuilding == teamType)
				{
				}
			}
		}

		public virtual void StartTimer()
		{
			// Does nothing when no listener is set.
			if (null != onAnimTimerListener)
			{
				onAnimTimerListener.StartTimer();
			}
		}

		//小兵
		public virtual void OnSoldierTimerCallBack()
		{
			if (null != onAnimTimerListener)
			{
				onAnimTimerListener.OnSoldierTimerCallBack();
			}
		}

		//英雄
		public virtual void OnHeroTriggerCallBack()
		{
			if (null != onAnimTimerListener)
			{
				onAnimTimerListener.OnHeroTriggerCallBack();
			}
		}

		public virtual void OnHeroTimerCallBack()
		{
			if (null != onAnimTimerListener)
			{
				onAnimTimerListener.OnHeroTimerCallBack();
			}
		}

		public virtual void OnBuildingTimerCallBack()
		{
			if (null != onAnimTimerListener)
			{
				onAnimTimerListener.OnBuildingTimerCallBack();
			}
		}

	}
}
