/*
 * Reads a server JSON reply into a status code and, when it is OK, a list of playerMission entries
 * from the "daily" array. Exceptions are caught and logged as warnings, so callers see only the
 * returned code.
 */
using UnityEngine;
using SimpleJson;
using ZensaRix.Util;
using System;
using System.Collections.Generic;

namespace ZensaRix.NetWork
{
    public class STCgetDailyGift : STCObject
    {
        private List<playerMission> daily = new List<playerMission>();

        public STCgetDailyGift()
            : base()
        {

        }

        public override ErrorCode Parse(JsonObject jo)
        {
            try{
                code = (ErrorCode)Convert.ToInt32(jo["code"]);
                if (code == ErrorCode.OK)
                {
                    if (jo.ContainsKey("daily"))
                    {
                        List<object> tmp_daily = jo["daily"] as List<object>;
                        for (int _i = 0; _i < tmp_daily.Count; _i++)
                        {
                            // Entries are appended to the list held since construction. Nothing
                            // clears it, so parsing two replies with one instance yields the
                            // entries of both.
                            daily.Add(playerMission.Parse(tmp_daily[_i] as JsonObject));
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

        public List<playerMission> Daily
        {
            get { return daily; }
        }

    }
}
