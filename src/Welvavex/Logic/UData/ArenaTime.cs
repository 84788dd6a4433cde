/*
 * Counts a float number of seconds down on a repeating one-second timer and calls the optional
 * timeCb on every tick. StarMarquee starts a timer only when none is held. StopTime removes the
 * timer, zeroes the length and frees the id, so StarMarquee can start again.
 */
using ZensaRix.Time;
using ZensaRix.Util;
using System.Collections.Generic;

namespace Welvavex.Logic.UData
{
	public class ArenaTime
	{
		public Void_Void timeCb;
		
		/// <summary>
		/// -1 means no timer is held.
		/// </summary>
		private int     time = -1;		
		
		private float    timeLength;
		
		public float timelength
		{
			get
			{
				return timeLength;
			}
			set
			{
				timeLength = value;
			}
		}
		
		public void StarMarquee()
		{
			if(0 > time)
			{
				TimerFactory.GetInstance().CreateAndStart(1000, TimeCb, out time, true, false, true);
			}
		}
		
		/// <summary>
		/// timeCb still runs on the tick that stops the timer.
		/// </summary>
		public void TimeCb()
		{
			if(0 >= timeLength)
			{			
				StopTime();
			}
			else
			{
				timeLength -= TimerFactory.GetInstance().GetLastCBDeltaTime() /1000.0f;
			}
			
			if( timeCb != null )
			{
				timeCb();
			}			
		}
		
		public void StopTime()
		{
			if (TimerFactory.GetInstance().IsRunning(time))
			{
				TimerFactory.GetInstance().Remove(time);
				timeLength = 0.0f;
				time = -1;
			}
		}			
	}
}
