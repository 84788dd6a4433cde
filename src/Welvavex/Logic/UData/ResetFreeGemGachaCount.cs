/*
 * Drives the gem gacha free-pull countdown through a lazily created shared instance. InitData,
 * which takes server gacha info, and OnUpdate, which handles gacha update events, both copy the
 * multi-pull item ids, the multiple and gold1st into local data. Each then restarts the countdown
 * from diamondRecoveryTime, or, when that time is zero or below, marks the pull free and sends
 * Event_GachaFree. OnUpdate also sends Event_UpdateDiamondPrivilege.
 */
using ZensaRix.Event;
using ZensaRix.Time;
using Welvavex.Logic.UI.Frame;
using Welvavex.Logic.Util;
using System.Collections.Generic;

namespace Welvavex.Logic.UData
{
	public class ResetFreeGemGachaCount : ResetFreeGachaCount
	{
	    private static ResetFreeGemGachaCount resetCount;
		
		public int multiple;
		public List<int> item_ids = new List<int>();
		
		public ResetFreeGemGachaCount()
		{
			
		}
		
		public static ResetFreeGemGachaCount GetInstance()
		{
			if (resetCount == null)
			{
				resetCount = new ResetFreeGemGachaCount();
			}
			return resetCount;
		}
		
		public override void InitData(ZensaRix.NetWork.gachaInfo info)
		{
			Init();
			
			item_ids.Clear();
			for(int i = 0;i < info.multiItems.Count;++i)
			{
				item_ids.Add(info.multiItems[i]);
			}
			multiple = info.multiple;
			LocalUserData.GetInstance().gem_gacha_first = info.gold1st;
			
			duration_now = info.diamondRecoveryTime;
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
		}
		
		public override void OnUpdate(EventDataBase data)
		{
			base.OnUpdate(data);
			// The event data must be an Event_UpdateGachaInfo, or the cast throws.
			Event_UpdateGachaInfo info = (Event_UpdateGachaInfo)data;
			item_ids.Clear();
			for(int i = 0;i < info.multiItems.Count;++i)
			{
				item_ids.Add(info.multiItems[i]);
			}
			multiple = info.multiple;
			Event_UpdateDiamondPrivilege new_event = new Event_UpdateDiamondPrivilege();
			IEventFactory.GetInstance().SendEvent( new_event );
			LocalUserData.GetInstance().gem_gacha_first = info.gold1st;
			
			duration_now = info.diamondRecoveryTime;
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
		}
		
		public override void TimeCB()
		{
			// duration_now still counts down on a tick where it starts non-negative, so the expiry
			// branch runs one tick after it drops below zero.
			if(duration_now >= 0)
			{
				duration_now -= ZensaRix.Time.TimerFactory.GetInstance().GetLastCBDeltaTime() / 1000.0f;
				Event_UpdateFreeGachaTime info = new Event_UpdateFreeGachaTime();
				// Rounds to the nearest whole second for display, so 12.6 becomes 13.
				info.time = UICommonUtil.Time2String((int)(duration_now +0.5f));
				info.type = EGachaType.eGemGacha;
				IEventFactory.GetInstance().SendEvent(info);
			}
			else
			{
				is_free = true;
				Event_FreeGachaTimeOut info = new Event_FreeGachaTimeOut();
				info.type = EGachaType.eGemGacha;
				IEventFactory.GetInstance().SendEvent(info);
				IEventFactory.GetInstance().SendEvent(new Event_GachaFree());
				StopTimer();
			}
			
		}
		
	}
}
