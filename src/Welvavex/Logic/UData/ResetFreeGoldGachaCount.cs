/*
 * Drives the gold gacha free-pull countdown through a lazily created shared instance that tracks
 * the free pulls left as well as the recovery time. InitData and OnUpdate copy gold_cnt and
 * goldRecoveryTime. When free pulls remain, they restart the countdown or, if no time remains,
 * mark the pull free at once. When none remain, they set done. On expiry, TimeCB announces a free
 * pull only if free pulls remain.
 */
using ZensaRix.Event;
using Welvavex.Logic.UI.Frame;
using Welvavex.Logic.Util;

namespace Welvavex.Logic.UData
{
	public class ResetFreeGoldGachaCount : ResetFreeGachaCount
	{
	    private static ResetFreeGoldGachaCount resetCount;
		
		/// <summary>
		/// True when the last data had no free pulls left.
		/// </summary>
		public bool done;
		
		public ResetFreeGoldGachaCount()
		{
			
		}
		
		public static ResetFreeGoldGachaCount GetInstance()
		{
			if (resetCount == null)
			{
				resetCount = new ResetFreeGoldGachaCount();
			}
			return resetCount;
		}
		
		public override void InitData(ZensaRix.NetWork.gachaInfo info)
		{
			Init();
			
			free_count_now = info.gold_cnt;
			duration_now = info.goldRecoveryTime;
			
			if(free_count_now > 0)
			{
				if(duration_now > 0)
				{
					StopTimer();
					StartTimer();
				}
				else
				{
					is_free = true;
					IEventFactory.GetInstance().SendEvent(new Event_GachaFree());
				}
				done = false;
			}
			else
			{
				done = true;
			}
		}
		
		public override void OnUpdate(EventDataBase data)
		{
			base.OnUpdate(data);
			Event_UpdateGachaInfo info = (Event_UpdateGachaInfo)data;
			free_count_now = info.gold_cnt;
			duration_now = info.goldRecoveryTime;
			
			if(free_count_now > 0)
			{
				if(duration_now > 0)
				{
					StopTimer();
					StartTimer();
				}
				else
				{
					is_free = true;
					IEventFactory.GetInstance().SendEvent(new Event_GachaFree());
				}
				done = false;
			}
			else
			{
				// Unlike InitData, an update with no free pulls left also clears is_free.
				is_free = false;
				done = true;
			}
			
		}
		
		public override void TimeCB()
		{
			if(duration_now >= 0)
			{
				duration_now -= ZensaRix.Time.TimerFactory.GetInstance().GetLastCBDeltaTime() / 1000.0f;
				Event_UpdateFreeGachaTime info = new Event_UpdateFreeGachaTime();
				info.time = UICommonUtil.Time2String((int)(duration_now+0.5f));
				info.type = EGachaType.eFreeGacha;
				IEventFactory.GetInstance().SendEvent(info);
			}
			else
			{
				is_free = true;
				Event_FreeGachaTimeOut info = new Event_FreeGachaTimeOut();
				info.type = EGachaType.eFreeGacha;
				info.free_count = free_count_now;
				// is_free is set and the timer stops even when no free pulls remain; only the
				// events are skipped.
				if(info.free_count > 0)
				{
					IEventFactory.GetInstance().SendEvent(info);
					IEventFactory.GetInstance().SendEvent(new Event_GachaFree());
				}
				StopTimer();
			}
			
		}
		
	}
}
