/*
 * Simulates energy regeneration through a lazily created shared instance that counts simulated
 * points on top of the stored energy. StartPowerTimer replaces any timer it holds with one that
 * fires after the given seconds. Each firing adds one point, raises updataPower and rearms with
 * the cooldown for one point. The timer is removed once stored plus simulated energy reaches the
 * cap for the user's level.
 */
using ZensaRix.Event;
using ZensaRix.Time;
using ZensaRix.Util;
using System.Collections.Generic;

namespace Welvavex.Logic.UData
{
	public class PowerTime
	{
		
		int time_id = -1;
		
		private static PowerTime powerTime;
		public int simulatePower;
		public PowerTime()
		{
			
		}
		
		public static PowerTime GetInstance()
		{
			if (powerTime == null)
			{
				powerTime = new PowerTime();
			}
			return powerTime;
		}
		
		public void StartPowerTimer(int time,bool isLoop)
		{
			if(!isLoop)
			{
				// A fresh non-looping start drops earlier simulated points, while rearms from
				// TimeCB keep them.
				simulatePower = 0;
			}
			// Removing the old timer first keeps only one timer alive when TimeCB rearms.
			TimerFactory.GetInstance().Remove(time_id);
			TimerFactory.GetInstance().CreateAndStart(time*1000, TimeCB, out time_id, isLoop, false, true);
		}
		
		private void TimeCB()
		{
			float energy = LocalUserData.GetInstance().userListData.energy + (float)GetInstance().simulatePower;
			float energy_max = Formula_cs.getCurrentEnergyMax(LocalUserData.GetInstance().userListData.level);
			if(energy >=  energy_max)
			{
				TimerFactory.GetInstance().Remove(time_id);
				return;
			}
			simulatePower ++;
			EventSystem.Instance().DispatchEvent("updataPower",null);
			StartPowerTimer( Formula_cs.GetSiaCool(1), true );
		}

	}
}
