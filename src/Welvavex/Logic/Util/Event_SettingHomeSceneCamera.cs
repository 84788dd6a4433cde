/*
 * Home scene camera event tagged 581; the constructor fixes the map type and mapType exposes it
 * read-only.
 */
using ZensaRix.Event;
using Welvavex.Logic.Scene;

namespace Welvavex.Logic.Util
{
    public class Event_SettingHomeSceneCamera : EventDataBase
    {

        public const int EVENT_ID = 581;

		EMapType _mapType;
		public EMapType mapType { get { return _mapType; } }

		public Event_SettingHomeSceneCamera(EMapType aMapType):base(Event_SettingHomeSceneCamera.EVENT_ID)
		{
			_mapType = aMapType;
		}
    }
}
