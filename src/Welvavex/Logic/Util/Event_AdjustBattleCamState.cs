/*
 * Event payload asking for a battle camera state; the only constructor requires the ECameraState
 * and stores it in state.
 */
using ZensaRix.Event;
using Welvavex.Game.CameraControl;

namespace Welvavex.Logic.Util
{
    public class Event_AdjustBattleCamState : EventDataBase
    {
        public const int EVENT_ID = 617;

        public ECameraState state;

        public Event_AdjustBattleCamState(ECameraState aState):base(Event_AdjustBattleCamState.EVENT_ID)
        {
            state = aState;
        }

    }
}
