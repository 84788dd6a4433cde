/*
 * Reads a server JSON reply into a status code and, when that code is OK, a list of rankInfo
 * entries from the "ranks" array, kept in the order the server sent them. A missing key leaves the
 * list empty, and exceptions are logged, not rethrown.
 */
using UnityEngine;
using SimpleJson;
using ZensaRix.Util;
using System;
using System.Collections.Generic;

namespace ZensaRix.NetWork
{
    public class STCgetGloryRankList : STCObject
    {
        private List<rankInfo> ranks = new List<rankInfo>();

        public STCgetGloryRankList()
            : base()
        {

        }

        public override ErrorCode Parse(JsonObject jo)
        {
            try{
                // The code is read before anything else, so a reply without "code" lands in the
                // KeyNotFoundException handler and the list stays empty.
                code = (ErrorCode)Convert.ToInt32(jo["code"]);
                if (code == ErrorCode.OK)
                {
                    if (jo.ContainsKey("ranks"))
                    {
                        List<object> tmp_ranks = jo["ranks"] as List<object>;
                        for (int _i = 0; _i < tmp_ranks.Count; _i++)
                        {
                            ranks.Add(rankInfo.Parse(tmp_ranks[_i] as JsonObject));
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

        public List<rankInfo> Ranks
        {
            get { return ranks; }
        }

    }
}
