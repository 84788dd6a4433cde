/*
 * Regenerates PVP attempts on the client through a lazily created shared instance. Init subscribes
 * to remaining-count updates and reads the cap and the per-attempt wait from mine config. It then
 * seeds the count and the remaining seconds from LocalUserData and starts a looping timer.
 * OnUpdate reseeds from LocalUserData and restarts the timer. Each tick below the cap adds one
 * attempt and switches the period to the full wait. ShutDown unsubscribes, stops the timer and
 * zeroes the state.
 */
using static ZensaRix.Db.mine_config_info;
using ZensaRix.Time;
using ZensaRix.Util;
using System.Collections.Generic;

namespace Welvavex.Logic.UData
{
	public class ResetPVPCount
	{
	    private static ResetPVPCount resetPVPCount;		

		private ZensaRix.Db.mine_config_info.mine_config_info_data mineData;

		public int pvpCountNow;


		public int countSeconds;

		/// <summary>
		/// Seconds until the next tick; Start multiplies it by 1000 for the timer.
		/// </summary>
		public int duration;
		
		public int pvpCountMax;
		public int pvpCountSeconds;

		public ZensaRix.Util.Void_Void timeCb;
		
		int time_id = - 1;
		
		public ResetPVPCount()
		{
			
		}
		
		public static ResetPVPCount GetInstance()
		{
			if (resetPVPCount == null)
			{
				resetPVPCount = new ResetPVPCount();
			}
			return resetPVPCount;
		}

		public void Init()
		{
			ZensaRix.Event.IEventFactory.GetInstance().RegisterEvent(ZensaRix.Event.EventType.event_updatePvpUserRemainCount, OnUpdate);
			
			mineData = Formula_cs.GetMineData();
			// Without config, the subscription stays but nothing is seeded and no timer starts.
			if (mineData == null)
			{
				return;
			}
			pvpCountMax = mineData.get_number_caps;
			// The config wait is multiplied by 60, so 30 gives 1800.
			pvpCountSeconds = mineData.get_number_wait_time * 60;
			pvpCountNow = LocalUserData.GetInstance().pvpRemainCount.count;
			countSeconds = LocalUserData.GetInstance().pvpRemainCount.countSeconds;
			
			// A positive countSeconds is used only for the first period, because TimeCb switches
			// to the full wait. Zero or less starts with the full wait.
			if(countSeconds > 0)
			{
				duration = countSeconds;
			}
			else
			{
				duration = pvpCountSeconds;
			}
			
			Logger.LogMsg("Init pvpCountMax : " + pvpCountMax.ToString());
			Logger.LogMsg("Init pvpCountSeconds : " + pvpCountSeconds.ToString());
			Logger.LogMsg("Init pvpCountNow : " + pvpCountNow.ToString());
			Logger.LogMsg("Init countSeconds : " + countSeconds.ToString());
			Logger.LogMsg("Init Durtion : " + duration.ToString());
			
			Start();
		}
		
		public void ShutDown()
		{
			ZensaRix.Event.IEventFactory.GetInstance().UnregisterEvent(ZensaRix.Event.EventType.event_updatePvpUserRemainCount, OnUpdate);
			
			StopTime();
			mineData = null;
			pvpCountMax = 0;
			pvpCountSeconds = 0;
			pvpCountNow = 0;
			countSeconds = 0;
			duration = 0;
			timeCb = null;
		}
		
		public  void OnUpdate(ZensaRix.Event.EventDataBase data)
		{
			pvpCountNow = LocalUserData.GetInstance().pvpRemainCount.count;
			countSeconds = LocalUserData.GetInstance().pvpRemainCount.countSeconds;
			
			if(countSeconds > 0)
			{
				duration = countSeconds;
			}
			else
			{
				duration = pvpCountSeconds;
			}
			
			Logger.LogMsg("OnUpdate pvpCountNow : " + pvpCountNow.ToString());
			Logger.LogMsg("OnUpdate countSeconds : " + countSeconds.ToString());
			Logger.LogMsg("OnUpdate Durtion : " + duration.ToString());
			
			StopTime();
			Start();
		}

		public void Start()
		{
			TimerFactory.GetInstance().CreateAndStart(duration*1000, TimeCb, out time_id, true, true, true);
		}
		public void TimeCb()
		{
			Logger.LogMsg("Durtion : " + duration.ToString());
			// At the cap the tick adds nothing, and the timer keeps looping at its current period.
			if (pvpCountNow >= pvpCountMax)
			{
				return;
			}
			
			int period = duration;
			// Increments the shared LocalUserData count and mirrors it here.
			pvpCountNow = ++LocalUserData.GetInstance().pvpRemainCount.count;
			duration = pvpCountSeconds;
			// Restarts only after a shortened first period. For example, countSeconds 45 with an
			// 1800-second wait ticks after 45 s and then rearms at 1800 s.
			if (period != duration)
			{
				StopTime();
				Start();
			}
			
			Logger.LogMsg("TimeCb pvpCountNow : " + pvpCountNow.ToString());
			Logger.LogMsg("TimeCb Durtion : " + duration.ToString());
			if (timeCb != null)
			{
				timeCb();
			}
		}

		public void StopTime()
		{	
			if (TimerFactory.GetInstance().IsRunning(time_id))
			{
				TimerFactory.GetInstance().Remove(time_id);
				time_id = -1;
			}
		}

	}
}
