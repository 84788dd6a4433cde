/*
 * Energy update event carrying the new value, player side and legion id; legionId reads -1 unless
 * the sender sets it.
 */
using ZensaRix.Event;
using Welvavex.Logic.CoDef;

namespace Welvavex.Logic.Util
{
    public class Event_EnergyUpdate : EventDataBase
    {
        public const int EVENT_ID = 569;

        public float energy_value;

        public int legionId = -1;

        public EPlayerSide playerSide;

        public Event_EnergyUpdate():base(Event_EnergyUpdate.EVENT_ID)
        {
        }
    }

}
