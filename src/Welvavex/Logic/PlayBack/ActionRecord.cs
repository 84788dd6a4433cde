/*
 * Replays one recorded actor action after a delay. OnTimer schedules StartAction on a timer from
 * TimerFactory. When the timer fires, StartAction looks up the actor by id in the SaveBattle actor
 * dictionary, builds the action for action_type, places the actor at pos, sets any recorded
 * targets and hooks the action into the actor's per-frame update. OnTimer must run first, because
 * StartAction stops the timer that OnTimer created.
 */
namespace Welvavex.Logic.PlayBack {
    using UnityEngine;

    using ZensaRix.Util;
    using Welvavex.Logic.CoDef;
    using Welvavex.Logic.Formation.Mgr;
    using ZensaRix.Time;


    public class ActionRecord
    {
        public int this_actor_id;
        public int action_type;
        public float start_time;
        public Vector3 pos;
        public int target_actor_id;
        public int target_flag_id;
        private ITimer timer;
        private int timerID = -1;

        private Welvavex.Logic.Role.Imple.Actor actor;
        private Welvavex.Logic.Role.Brain.State.Action.ActionBase action;

        public ActionRecord()
        {
        }

        public void OnTimer()
        {
            // start_time is in seconds. For example, 0.05 gives 50 ms, which is raised to the 100
            // ms floor, while 2.5 gives 2500 ms.
            int ms = (int)(start_time * 1000);
            if (ms < 100)
                ms = 100;
            timer = TimerFactory.GetInstance();
            timer.Create(ms, StartAction, out timerID, false, false, false);
            timer.Start(timerID);
        }

        public void StartAction()
        {
            actor = SaveBattle.GetInstance().GetActorDictionary().Get(this_actor_id);
            action = Welvavex.Logic.Role.Brain.State.Action.ActionFactory.GetInstance((Welvavex.Logic.Role.CoDef.ERoleAction)action_type, actor, null, true);

            if (actor.roleCommonObj.go != null)
            {
                actor.roleCommonObj.go.gameObject.transform.position = pos;
            }

            // A value of -1 means no target was recorded, so the actor's current target is left
            // unchanged.
            if (target_actor_id != -1)
            {
                actor.roleCommonObj.targetActor = SaveBattle.GetInstance().GetActorDictionary().Get(target_actor_id);
            }

            if (target_flag_id != -1)
            {
                actor.roleCommonObj.targetFlag = SaveBattle.GetInstance().GetActorDictionary().Get(target_flag_id);
            }

            actor.roleCommonObj.roleMonoHandler.AttachUpdate(action.Update);
            action.OnEnable(true);

            timer.Stop(timerID);
        }

    }
}
