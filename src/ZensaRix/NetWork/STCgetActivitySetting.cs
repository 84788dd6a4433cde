/*
 * Reads a server JSON reply into a status code plus two lists, activityInfo settings and
 * actMission quests, each built by its type's own Parse. Both lists are filled only on an OK code,
 * and each only when its key is present, so a reply may fill one, both or neither. Failures are
 * logged, not rethrown, and the code is returned.
 */
using UnityEngine;
using SimpleJson;
using ZensaRix.Util;
using System;
using System.Collections.Generic;

namespace ZensaRix.NetWork
{
    public class STCgetActivitySetting : STCObject
    {
        private List<activityInfo> settings = new List<activityInfo>();
        private List<actMission> quests = new List<actMission>();

        public STCgetActivitySetting()
            : base()
        {

        }

        public override ErrorCode Parse(JsonObject jo)
        {
            try{
                code = (ErrorCode)Convert.ToInt32(jo["code"]);
                if (code == ErrorCode.OK)
                {
                    if (jo.ContainsKey("settings"))
                    {
                        List<object> tmp_settings = jo["settings"] as List<object>;
                        for (int _i = 0; _i < tmp_settings.Count; _i++)
                        {
                            settings.Add(activityInfo.Parse(tmp_settings[_i] as JsonObject));
                        }
                    }
                    // This block runs after settings. An exception while reading settings
                    // therefore skips quests entirely and leaves it empty, while settings keeps
                    // whatever entries were added before the failure.
                    if (jo.ContainsKey("quests"))
                    {
                        List<object> tmp_quests = jo["quests"] as List<object>;
                        for (int _i = 0; _i < tmp_quests.Count; _i++)
                        {
                            quests.Add(actMission.Parse(tmp_quests[_i] as JsonObject));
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

        public List<activityInfo> Settings
        {
            get { return settings; }
        }

        public List<actMission> Quests
        {
            get { return quests; }
        }

    }
}
