/*
 * Declares a stage battle state change event, exposed read-only through State, and a team-skill
 * wait event.
 */
using ZensaRix.Event;
using Welvavex.Logic.PlayerPackage;

namespace Welvavex.Logic.Util
{
    public class Event_StageBattleStateChange : EventDataBase
    {
        public const int EVENT_ID = 640;
        private Stage.StageBattleState mState;

        public Event_StageBattleStateChange(Stage.StageBattleState aState)
            : base(EVENT_ID)
        {
            mState = aState;
        }

        public Stage.StageBattleState State
        {
            get
            {
                return mState;
            }
        }
    }

    public class Event_TeamSkillWait : EventDataBase
    {
        public int id = -1;
        public CoDef.EPlayerSide side = CoDef.EPlayerSide.ePlayerCount;

        /// <summary>
        /// aId serves both as the base event id and as the stored id; the field defaults are always
        /// overwritten here.
        /// </summary>
        public Event_TeamSkillWait(CoDef.EPlayerSide aSide, int aId)
            : base(aId)
        {
            side = aSide;
            id = aId;
        }
    }
}
