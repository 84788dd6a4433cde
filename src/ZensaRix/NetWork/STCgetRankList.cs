/*
 * Parses a ranking reply: it reads the status code first, and only when that is OK turns each
 * element of the optional "list" array into a playerArenaRank. The results are appended to a list
 * that callers read through the List property.
 */
using System;
using System.Collections.Generic;

using SimpleJson;
using Logger = ZensaRix.Util.Logger;



namespace ZensaRix.NetWork{
    public class STCgetRankList: STCObject {
        /// <summary>
        /// Only Parse fills this list, and it appends without clearing, so parsing a second reply
        /// into the same object adds to the earlier entries.
        /// </summary>
        List<playerArenaRank> list=new List<playerArenaRank>();

        public STCgetRankList()
		{

		}
        public override ErrorCode Parse(JsonObject jo)
        {
			try {
				code=(ErrorCode)Convert.ToInt32(jo["code"]);
                if (code == ErrorCode.OK)
                {
                    if (jo.ContainsKey("list"))
                    {
                        // If "list" is not an array, the as cast gives null and Count throws; the
                        // general catch logs it.
                        List<object> arr = jo["list"] as List<object>;
                        for (int i = 0, imax = arr.Count; i < imax; i++)
                        {
                            list.Add(playerArenaRank.Parse(arr[i] as JsonObject));
                        }
                    }
                }
                
			} catch (KeyNotFoundException e) {
                Logger.LogWarning("STC Parse KeyNotFoundException  " + e.ToString());
			}
			catch (Exception e) {
                Logger.LogWarning("STC Parse exception  "+e.ToString());
            }


          
            return code;
        }
        public List<playerArenaRank> List
        {
            get { return list; }
        }
    }
}
