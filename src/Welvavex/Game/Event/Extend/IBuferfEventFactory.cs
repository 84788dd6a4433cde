/*
 * Static accessor that returns the shared BuffEventImpl singleton as an IBuffEvent.
 */
using ZensaRix.Event;
using Welvavex.Game.Event.Extend.Impl;

namespace Welvavex.Game.Event.Extend
{
	public class IBuferfEventFactory
	{
		public IBuferfEventFactory()
		{
		}

        public static IBuffEvent GetInstance()
        {
            return BuffEventImpl.Inst();
        }
	}
}
