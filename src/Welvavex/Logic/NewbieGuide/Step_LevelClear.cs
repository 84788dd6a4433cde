/*
 * Waits until the stage numbered stage_id is cleared. It finishes at once when the newest normal
 * PVE stage is already past it, and otherwise when a level-clear event arrives. The handler is
 * registered before that check and removed in Exit, which covers both paths.
 */
using ZensaRix.Event;
using Welvavex.Logic.UData;
using Welvavex.Logic.Util;
using Welvavex.Logic.Scene;

namespace Welvavex.Logic.NewbieGuide
{
    public class Step_LevelClear : Step
    {
        public int stage_id;
        private int event_stage_id;
        public int Guide_ID; 
        private EEventID _desEventId = EEventID.eLevelClear;

        public Step_LevelClear() { }
        public override void Enter()
        {
            base.Enter();
            
            IEventFactory.GetInstance().RegisterEvent((int)_desEventId, OnEventCB);
            EStageDifficulty Difficulty = IGameMapFactory.GetInstance().GetCurMapDifficulty();
            // Difficulty is switched to normal only to read the latest normal stage, then put back
            // so the player's map setting is unchanged.
            IGameMapFactory.GetInstance().SetCurMapDifficulty(EStageDifficulty.eNormal);
            event_stage_id = IGameMapFactory.GetInstance().GetLatestPveStage().stageInfoData.id;
            IGameMapFactory.GetInstance().SetCurMapDifficulty(Difficulty);

            // Entry needs the latest stage strictly above stage_id, while the event also accepts
            // an equal id. With stage_id 105, a latest stage of 105 still waits, and a clear event
            // for 105 ends the step.
            if (stage_id < event_stage_id)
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
            Event_LevelClear evdata = (Event_LevelClear)data;
            event_stage_id = evdata.stageId;
            ZensaRix.Util.Logger.LogWarning("event_stage_id : " + event_stage_id);
            if (event_stage_id >= stage_id)
            {
                Exit();
            }


        }
    }
}
