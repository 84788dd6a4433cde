/*
 * Base class for free gacha countdowns. Subclasses fill in InitData, OnUpdate and TimeCB, while
 * this class owns the repeating one-second timer and the gacha update subscription. Init registers
 * OnUpdate for event_updateGacha. ShutDown unregisters it, stops the timer and zeroes every field.
 * StartTimer clears is_free, so a pull reads as not free while a countdown runs.
 */
using ZensaRix.Event;
using ZensaRix.Time;
using Welvavex.Logic.UI.Frame;
using System.Collections.Generic;

namespace Welvavex.Logic.UData
{
	public class ResetFreeGachaCount
	{
	    private int time_id = -1;
		
		public bool is_free;
		
		public int free_count;
		public int duration;
		
		public int free_count_now;
		public float duration_now;
		
		public ZensaRix.Util.Void_Void  timeCb;
		
		
		
		public ResetFreeGachaCount()
		{
			
		}
		
		public virtual void InitData(ZensaRix.NetWork.gachaInfo info)
		{
			
		}
		
		public void Init()
		{
			IEventFactory.GetInstance().RegisterEvent(EventType.event_updateGacha, OnUpdate);
		}
		
		public void ShutDown()
		{
			IEventFactory.GetInstance().UnregisterEvent(EventType.event_updateGacha, OnUpdate);
			StopTimer();
			is_free = false;
			free_count = 0;
			duration = 0;
			free_count_now = 0;
			duration_now = 0f;
			timeCb = null;
		}
		
		
		/// <summary>
		/// The base only stops the countdown. Overrides call it first and then restart from the
		/// event's data.
		/// </summary>
		public virtual void OnUpdate(EventDataBase data)
		{
			StopTimer();
		}
		
		public virtual void TimeCB()
		{
			
		}
		
		
		public void StartTimer()
		{
			is_free = false;
			TimerFactory.GetInstance().CreateAndStart(1000, TimeCB, out time_id, true, false, true);
		}
		
		/// <summary>
		/// time_id is reset only when a timer was running.
		/// </summary>
		public void StopTimer()
		{
			if (TimerFactory.GetInstance().IsRunning(time_id))
			{
				TimerFactory.GetInstance().Remove(time_id);
				time_id = -1;
			}
		}
	}
}
