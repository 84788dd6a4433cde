/*
 * Reads a server JSON reply into a status code plus two lists: playerMission entries from
 * "mission" and actMission entries from "act_quest", each built by its type's Parse. Both are read
 * only on an OK code, and each only if its key exists. Exceptions are logged rather than rethrown,
 * and the code is returned.
 */
using UnityEngine;
using SimpleJson;
using ZensaRix.Util;
using System;
using System.Collections.Generic;

namespace ZensaRix.NetWork
{
    public class STCgetMissionGift : STCObject
    {
        private List<playerMission> mission = new List<playerMission>();
        private List<actMission> act_quest = new List<actMission>();

        public STCgetMissionGift()
            : base()
        {

        }

        public override ErrorCode Parse(JsonObject jo)
        {
            try{
                code = (ErrorCode)Convert.ToInt32(jo["code"]);
                if (code == ErrorCode.OK)
                {
                    if (jo.ContainsKey("mission"))
                    {
                        List<object> tmp_mission = jo["mission"] as List<object>;
                        for (int _i = 0; _i < tmp_mission.Count; _i++)
                        {
                            mission.Add(playerMission.Parse(tmp_mission[_i] as JsonObject));
                        }
                    }
                    // Runs after the "mission" loop, so a failure there skips this block.
                    // Act_quest then stays empty while Mission keeps the entries added so far.
                    if (jo.ContainsKey("act_quest"))
                    {
                        List<object> tmp_act_quest = jo["act_quest"] as List<object>;
                        for (int _i = 0; _i < tmp_act_quest.Count; _i++)
                        {
                            act_quest.Add(actMission.Parse(tmp_act_quest[_i] as JsonObject));
                        }
                    }
                }

            }catch(KeyNotFoundException e){
				Logger.LogWarning("STC Parse KeyNotFoundException  " + e.ToString());
			}catch(Exception e){
				Logger.LogWarning("STC Parse exception  " + e.ToString());
			}
            return code;
        }

        public List<playerMission> Mission
        {
            get { return mission; }
        }

        /// <summary>
        /// Returns the internal list, not a copy.
        /// </summary>
        public List<actMission> Act_quest
        {
            get { return act_quest; }
        }

    }
}
