/*
 * Carries two bar updates for the main legion in one event, blood and energy, each as a
 * ChangeData.
 */
using ZensaRix.Event;

namespace Welvavex.Logic.Util
{
    public class Event_BattleMainLegionInfo : EventDataBase
    {
        /// <summary>
        /// Holds one bar's max, remaining value and change amount, plus the stop and use_anim
        /// flags. The constructor copies each argument with no range checks, so left may exceed
        /// max.
        /// </summary>
        public class ChangeData
        {
            public float max;
            public float left;
            public float change;

            public bool stop;
            public bool use_anim;

            public ChangeData(float max, float left, float change , bool _stop , bool use_anim)
            {
                this.max = max;
                this.left = left;
                this.change = change;

                this.stop = _stop;
                this.use_anim  = use_anim;
            }
        }

        public const int EVENT_ID = 667;
        public ChangeData bloodChange;
        public ChangeData energyChange;

        public Event_BattleMainLegionInfo(ChangeData bloodChange, ChangeData energyChange)
            : base(EVENT_ID)
        {
            this.bloodChange = bloodChange;
            this.energyChange = energyChange;
        }
    }
}
