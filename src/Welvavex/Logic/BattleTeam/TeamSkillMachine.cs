/*
 * Waits for team-wait events and then fires the team skill of one side at most once. Start checks
 * the side and skill id and refuses to run for side B in PvE-type stages. It then registers
 * OnAutoUseTeamSkill for each awaited event id. Each event for this side removes its id from the
 * wait list. Once the list is empty, Use fires the skill, retrying on a timer while another skill
 * is running. Stop unregisters the handlers.
 */
using System;
using System.Collections.Generic;
using ZensaRix.Event;
using ZensaRix.Time;
using ZensaRix.Util;
using Welvavex.Logic.CoDef;
using Welvavex.Logic.Stage;
using Welvavex.Logic.UData;
using Welvavex.Logic.Util;
using Welvavex.Logic.Skill;

namespace Welvavex.Logic.BattleTeam
{
    public class TeamSkillMachine
    {
        /// <summary>
        /// Retry delay passed to TimerFactory's CreateAndStart when Use finds a skill already
        /// running.
        /// </summary>
        const int DelayWhenInSameTime = 5000;
        public enum ETeamSkillAutoType
        {
            eNone = 0,
            eLegionStartFight = 1,
            eWaitHp = 2,
            eWaitEnmeyAnger,
        }

        /// <summary>
        /// Set by Use just before the skill fires; after that, Start and Use do nothing, which
        /// makes the machine one-shot.
        /// </summary>
        bool machineClose = false;
        bool pause = false;
        EPlayerSide side = EPlayerSide.ePlayerCount;
        int skillId = -1;
        /// <summary>
        /// Event ids still awaited, and the skill fires once this list is empty. registedId keeps
        /// the ids that were actually registered, so Stop can unregister them.
        /// </summary>
        List<EEventID> waitEventIdList = new List<EEventID>();
        List<EEventID> registedId = new List<EEventID>();

        public TeamSkillMachine(EPlayerSide aSide,int aSkillId)
        {
            Logger.LogMsg(aSide.ToString() + "  side    TeamSkillMachine:::::" + aSkillId.ToString());
            side = aSide;
            skillId = aSkillId;
        }

        public void Start()
        {
            if (machineClose)
            {
                return;
            }

            bool isStart = true;
            // A skill id of -1 or the side ePlayerCount means there is nothing to run.
            if (skillId == -1 || side == EPlayerSide.ePlayerCount)
            {
                ZensaRix.Util.Logger.LogMsg("no skill to Start error!");
                isStart = false;
            }

            if(isStart)
            {
                switch (BattleData.GetInstance().stageType)
                {
                    case ELevelType.ePveLevel:
                    case ELevelType.ePveMBoss:
                    case ELevelType.ePveLBoss:
                    case ELevelType.ePveActivity:
                    case ELevelType.eDott:
                    case ELevelType.eWorldBoss:
                        if (side == EPlayerSide.ePlayerB)
                        {
                            isStart = false;
                        }
                        break;

                    case ELevelType.ePvpLevel:
                    case ELevelType.ePvpArena:
                    case ELevelType.eRob:
                        break;
                    // Unknown stage types are only logged; isStart stays true, so the machine
                    // still starts.
                    default:
                        ZensaRix.Util.Logger.LogMsg("StageType " + BattleData.GetInstance().stageType + "  not be found !  (BattleData_CalculateResult)");
                        break;
                }
            }
            

            if(!isStart)
            {
                return;
            }

            // This is the only awaited event; RegistWaitEvent skips any eEmpty entries.
            waitEventIdList.Add(EEventID.eWaitTeammateHp);
            RegistWaitEvent();
        }

        public void Pause(bool aPause)
        {
            pause = aPause;
        }

        public void Stop()
        {
            UnregistWaitEvent();
        }

        /// <summary>
        /// Ignores ids that are not in the list, so a repeated event removes nothing twice.
        /// </summary>
        void RemoveWaitEvent(EEventID id)
        {
            if (!waitEventIdList.Contains(id))
            {
                return;
            }
            waitEventIdList.Remove(id);
        }
        void RegistWaitEvent()
        {
            if (null != waitEventIdList && 0 < waitEventIdList.Count)
            {
                for (int i = 0, count = waitEventIdList.Count; i < count; i++)
                {
                    if (waitEventIdList[i] == EEventID.eEmpty)
                    {
                        continue;
                    }
                    IEventFactory.GetInstance().RegisterEvent((int)waitEventIdList[i], OnAutoUseTeamSkill);
                    registedId.Add(waitEventIdList[i]);
                }
            }
        }
        void UnregistWaitEvent()
        {
            if (null != registedId && 0 < registedId.Count)
            {
                for (int i = 0, count = registedId.Count; i < count; i++)
                {
                    if (registedId[i] == EEventID.eEmpty)
                    {
                        continue;
                    }
                    IEventFactory.GetInstance().UnregisterEvent((int)registedId[i], OnAutoUseTeamSkill);
                }
            }
        }
        void OnAutoUseTeamSkill(EventDataBase eData)
        {
            // While paused, events are dropped entirely, so an event arriving then does not count
            // toward the wait list.
            if (pause)
            {
                return;
            }

            if (null == eData)
            {
                Logger.LogWarning("OnAutoUseTeamSkill eData is Null!");
                return;
            }

            bool isTeamSkillWait = true;
            var eInfo = eData as Event_TeamSkillWait;
            // Events for the other side leave the wait list untouched, but the empty-list check
            // below still runs for them.
            if (eInfo.side != side)
            {
                isTeamSkillWait = false;
            }
            if (isTeamSkillWait)
            {
                RemoveWaitEvent((EEventID)eInfo.id);
            }

            // After the skill fires the list stays empty, so later events reach Use again, which
            // returns because machineClose is set.
            if (null == waitEventIdList || 0 >= waitEventIdList.Count)
            {
                Use();
            }
        }

        void Use()
        {
            if (machineClose)
            {
                return;
            }

            // Example: if a skill is running, Use reschedules itself after DelayWhenInSameTime and
            // checks again; pause does not block these retries.
            if (SkillBase.state == ESkillState.eRunning)
            {
                int timerId;
                TimerFactory.GetInstance().CreateAndStart(DelayWhenInSameTime, Use, out timerId, false, false, true);
                return;
            }

            // Set before the call, so any later Use, whether from an event or a pending timer,
            // returns at once.
            machineClose = true;
            StageBattleFactory.GetCurStageBattle().UseTeamSkill(side);
        }
    }
}
