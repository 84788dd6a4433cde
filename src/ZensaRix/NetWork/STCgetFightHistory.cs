/*
 * Reads a server JSON reply into a status code and, when it is OK, a list of arenaHistory records,
 * one per element of the "history" array, in array order. Parse logs instead of rethrowing, so a
 * partial list can remain after a failure partway through the loop.
 */
using UnityEngine;
using SimpleJson;
using ZensaRix.Util;
using System;
using System.Collections.Generic;

namespace ZensaRix.NetWork
{
    public class STCgetFightHistory : STCObject
    {
        private List<arenaHistory> history = new List<arenaHistory>();

        public STCgetFightHistory()
            : base()
        {

        }

        public override ErrorCode Parse(JsonObject jo)
        {
            try{
                code = (ErrorCode)Convert.ToInt32(jo["code"]);
                if (code == ErrorCode.OK)
                {
                    if (jo.ContainsKey("history"))
                    {
                        List<object> tmp_history = jo["history"] as List<object>;
                        for (int _i = 0; _i < tmp_history.Count; _i++)
                        {
                            history.Add(arenaHistory.Parse(tmp_history[_i] as JsonObject));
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

        /// <summary>
        /// Returns the internal list itself, so changes a caller makes to it are seen by later
        /// readers.
        /// </summary>
        public List<arenaHistory> History
        {
            get { return history; }
        }

    }
}
