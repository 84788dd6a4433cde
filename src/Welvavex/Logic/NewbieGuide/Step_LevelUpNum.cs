/*
 * Holds the guide until the player's level reaches level_num. It checks the stored level on entry
 * and then each level-up event, and Exit removes the handler on both paths.
 */
using ZensaRix.Event;
using Welvavex.Logic.UData;
using Welvavex.Logic.Util;

namespace Welvavex.Logic.NewbieGuide
{
    public class Step_LevelUpNum : Step
    {
        public int level_num;   //升到某级的某级
        private EEventID _desEventId = EEventID.ePlayerLevelUp;

        public Step_LevelUpNum() { }
        public override void Enter()
        {
            base.Enter();
            
            int level = LocalUserData.GetInstance().userListData.level;
            IEventFactory.GetInstance().RegisterEvent((int)_desEventId, OnEventCB);
            // Example: level_num 10 with a current level of 12 ends the step at once. At level 8
            // it waits for an event reporting level 10 or more.
            if (level_num <= level)
            {
                Exit();
                return;
            }
        }
        public override void Exit()
        {
            IEventFactory.GetInstance().UnregisterEvent((int)_desEventId, OnEventCB);
            base.Exit();
        }
        void OnEventCB(EventDataBase data)
        {
            Event_PlayerLevelUp evdata = (Event_PlayerLevelUp)data;
            int result = evdata.level;
            if (result >= level_num)
            {
                Exit();
            }


        }
    }
}
