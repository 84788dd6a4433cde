/*
 * Spawns a team's soldiers one at a time on a repeating timer, placing each on the next slot of a
 * square-ring formation around the team. The constructor registers the team with the group as
 * foreign aid, builds the slot table and starts the timer. Each Ing tick adds one soldier. Once
 * roleNum soldiers exist, Ing stops the timer, runs End to settle the center flag, calls the
 * optional end callback and clears the group's foreign aid.
 */
using System.Collections.Generic;
using UnityEngine;
using Welvavex.Logic.Role.Imple;
using ZensaRix.Util;
using Welvavex.Logic.CoDef;
using Welvavex.Logic.Role.CoDef;
using ZensaRix.Time;


namespace Welvavex.Logic.BattleTeam.Imple
{
    public class PrepareSoldier
    {
        private UnityEngine.Vector3 birth_pos = UnityEngine.Vector3.zero;
        private List<Vector3> posTable = new List<Vector3>();
        private Group group;
        private int roleNum;
        private int prepareSoliderCounter;
        private ITimer timer;
        private int timerID = -1;
        private PrepareSoldierEndCB prepareSoldierEndCB;
        private Team teamToGenerate;
        /// <summary>
        /// Registering the team as foreign aid happens before any soldier is added, and Ing undoes
        /// it after the last one.
        /// </summary>
        public PrepareSoldier(UnityEngine.Vector3 cpos, UnityEngine.Vector3 bpos, Group g,  int num, Team t, PrepareSoldierEndCB cb = null)
        {
            birth_pos = bpos;
            group = g;
            roleNum = num;
            teamToGenerate = t;
            g.AddForeignAid(teamToGenerate);
            prepareSoldierEndCB = cb;

            prepareSoliderCounter = 0;

            IntPosTable();
            Begin();
        }

        /// <summary>
        /// Builds 121 slots: the origin, then five square rings where ring i has four sides of 2i
        /// points, or 8i points in all. For i = 1, d = 0 and the four sides give (-1,0,0),(-1,0,1),
        /// (0,0,1),(1,0,1), (1,0,0),(1,0,-1), (0,0,-1),(-1,0,-1), which are the eight neighbours of
        /// the origin. The table is filled only when empty, so repeat calls keep one copy.
        /// </summary>
        public void IntPosTable()
        {
            if (posTable.Count == 0)
            {
                posTable.Add(new Vector3(0, 0, 0));

                for (int i = 1; i <= 5; i++)
                {
                    int col = i * 2;
                    int d = i - 1;
                    for (int j = 0; j < col; j++)
                    {
                        posTable.Add(new Vector3(-1 * i, 0, j - d));
                    }
                    for (int j = 0; j < col; j++)
                    {
                        posTable.Add(new Vector3(j - d, 0, i));
                    }
                    for (int j = 0; j < col; j++)
                    {
                        posTable.Add(new Vector3(i, 0, -1 * (j - d)));
                    }
                    for (int j = 0; j < col; j++)
                    {
                        posTable.Add(new Vector3(-1 * (j - d), 0, -1 * i));
                    }
                }
            }

        }
        /// <summary>
        /// The timer is created on the first call only, so a later Begin restarts the same timer
        /// ID.
        /// </summary>
        public void Begin()
        {
            if (timer == null)
            {
                timer = TimerFactory.GetInstance();
                timer.Create(100, this.Ing, out timerID, true, false, false);
            }
            timer.Start(timerID);
        }
        public void Ing()
        {
            int cnt = prepareSoliderCounter;
            Soldier soldier = null;
            // Both bounds are checked, so no more than roleNum soldiers are added and no slot past
            // the end of the table is read.
            if (cnt < posTable.Count && cnt < roleNum)
            {
                Vector3 pos = teamToGenerate.GetOffset(posTable[cnt]);
                soldier = teamToGenerate.AddMember(teamToGenerate, teamToGenerate.GetTeamRoleType(),
                                                                   pos, birth_pos, true, cnt + 1);
                soldier.SetOurTeam(teamToGenerate);
                soldier.EnableCollisionDetection(false);
                soldier.SpeedUp(3f, true);
                soldier.Enter();
                BattleResult.totalA++;
                teamToGenerate.SetRadius();
                // The counter moves on to the next slot for every team kind.
                prepareSoliderCounter++;
            }

            // With roleNum 0 this is true on the first tick, so the team finishes without adding
            // anyone.
            if (prepareSoliderCounter == roleNum)
            {
                if (timer != null && timer.IsRunning(timerID))
                {
                    timer.Stop(timerID);
                }
                End();
                teamToGenerate.EnableCollisionDetection(false);
                if (prepareSoldierEndCB != null)
                {
                    prepareSoldierEndCB();
                }
                group.ClearForeignAid();
            }

        }
        public void End()
        {
            if (timer != null && timer.IsRunning(timerID))
            {
                timer.Stop(timerID);
            }
            prepareSoliderCounter = 0;
            if (teamToGenerate != null)
            {
                teamToGenerate.SetRadius();
            }
            // The flag is told to fix its own position only when it is not already running. The
            // callback is hooked before the command so that the flag's reply reaches
            // OnActorCallBack.
            if (teamToGenerate.GetCenterFlag().GetCurStage() != EFlagState.eRunning)
            {
                teamToGenerate.GetCenterFlag().callBackToTeamCb = this.OnActorCallBack;
                teamToGenerate.GetCenterFlag().ExeCmd("FixedPosSelf", null, true);
            }
            // Emptying the table means a later Begin adds no one until IntPosTable runs again.
            posTable.Clear();
        }
        /// <summary>
        /// Each command clears the actor's callback, so each hook answers only once. Only a Ready
        /// that arrives while the flag is running is passed on to the team.
        /// </summary>
        public void OnActorCallBack(string cmd, Actor actor, int id)
        {
            switch (cmd)
            {
                case "Ready":
                    {
                        if (teamToGenerate.GetCenterFlag().GetCurStage() == EFlagState.eRunning)
                        {
                            teamToGenerate.OnActorCallBack(cmd, actor, id);
                        }
                        actor.callBackToTeamCb = null;
                        break;
                    }
                case "FixedPosSelf":
                    {
                        actor.callBackToTeamCb = null;
                        break;
                    }
                default:
                    {
                        actor.callBackToTeamCb = null;
                        break;
                    }
            }
        }
    }
}
