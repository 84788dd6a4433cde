/*
 * Reads a server JSON reply into a status code and, when it is OK, a list of playerShowInfo
 * entries from the "playerList" array. Each element is converted by playerShowInfo.Parse. Failures
 * anywhere are logged as warnings, and Parse returns the code it holds.
 */
using UnityEngine;
using SimpleJson;
using ZensaRix.Util;
using System;
using System.Collections.Generic;

namespace ZensaRix.NetWork
{
    public class STCgetGuildApplyList : STCObject
    {
        private List<playerShowInfo> playerList = new List<playerShowInfo>();

        public STCgetGuildApplyList()
            : base()
        {

        }

        public override ErrorCode Parse(JsonObject jo)
        {
            try{
                code = (ErrorCode)Convert.ToInt32(jo["code"]);
                // Any code other than OK skips the list entirely, so an error reply always leaves
                // PlayerList as it was before the call.
                if (code == ErrorCode.OK)
                {
                    if (jo.ContainsKey("playerList"))
                    {
                        List<object> tmp_playerList = jo["playerList"] as List<object>;
                        for (int _i = 0; _i < tmp_playerList.Count; _i++)
                        {
                            playerList.Add(playerShowInfo.Parse(tmp_playerList[_i] as JsonObject));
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

        public List<playerShowInfo> PlayerList
        {
            get { return playerList; }
        }

    }
}
