/*
 * Event payload for a cloud fade; the constructor fixes the fade type and fadeType exposes it
 * read-only.
 */
using ZensaRix.Event;

namespace Welvavex.Logic.Util
{
    public class Event_CutScenesCloudFade : EventDataBase
    {

        public const int EVENT_ID = 582;

		ECloudFadeType _fadeType;
		public ECloudFadeType fadeType { get { return _fadeType; } }

		public Event_CutScenesCloudFade(ECloudFadeType eType):base(Event_CutScenesCloudFade.EVENT_ID)
		{
			_fadeType = eType;
		}
    }

}
