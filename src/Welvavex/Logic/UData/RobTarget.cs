/*
 * Holds rob target listings and counts timeLength down on a repeating one-second timer, calling
 * timeCb on every tick.
 */
using ZensaRix.NetWork;
using ZensaRix.Time;
using System.Collections.Generic;

namespace Welvavex.Logic.UData
{
	public class RobTarget
	{
		public  List<playerShowInfo> show;
		public  List<int>            success;
		
		public ZensaRix.Util.Void_Void timeCb;
		
		private int                   time = -1;
		public float timeLength = 0.0f;
		
		
		public void StarMarquee()
		{
			if(0 > time)
			{
				TimerFactory.GetInstance().CreateAndStart(1000, TimeCb, out time, true, false, true);
			}
		}
		
		public void TimeCb()
		{
			// On expiry the length is zeroed and the id freed, so StarMarquee can start again.
			// timeCb still runs on this last tick.
			if(0 >= timeLength)
			{
				timeLength = 0.0f;
				StopTime();
				time = -1;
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
		
		/// <summary>
		/// Only removes the timer. time keeps its id, so StarMarquee will not restart a timer until
		/// TimeCb sets the id back to -1.
		/// </summary>
		public void StopTime()
		{
			if (TimerFactory.GetInstance().IsRunning(time))
			{
				TimerFactory.GetInstance().Remove(time);
			}
		}
	}
}
