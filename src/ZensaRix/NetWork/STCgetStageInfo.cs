/*
 * Parses a stage info reply: when the status code is OK, the optional "boxReward" array is read
 * into cellMap entries and the optional "supply" array into glorySupply entries. Callers reach
 * them through BoxReward and Supply. Parse only appends, so both lists keep entries from earlier
 * calls.
 */
using System;
using System.Collections.Generic;

using SimpleJson;
using Logger = ZensaRix.Util.Logger;



namespace ZensaRix.NetWork{
    public class STCgetStageInfo: STCObject {
        List<cellMap> boxReward=new List<cellMap>();
        List<glorySupply> supply=new List<glorySupply>();

        public STCgetStageInfo()
		{

		}
        public override ErrorCode Parse(JsonObject jo)
        {
			try {
				code=(ErrorCode)Convert.ToInt32(jo["code"]);
                if (code == ErrorCode.OK)
                {
                    if (jo.ContainsKey("boxReward"))
                    {
                        // A non-array value makes the as cast null, so Count throws; the exception
                        // is logged and "supply" is skipped for this reply.
                        List<object> arr1 = jo["boxReward"] as List<object>;
                        for (int i = 0, imax = arr1.Count; i < imax; i++)
                        {
                            boxReward.Add(cellMap.Parse(arr1[i] as JsonObject));
                        }
                    }

                    if (jo.ContainsKey("supply"))
                    {
                        List<object> arr2 = jo["supply"] as List<object>;
                        for (int i = 0, imax = arr2.Count; i < imax; i++)
                        {
                            supply.Add(glorySupply.Parse(arr2[i] as JsonObject));
                        }
                    }


                }
                
			} catch (KeyNotFoundException e) {
                Logger.LogWarning("STC Parse KeyNotFoundException  " + e.ToString());
			}
			catch (Exception e) {
                Logger.LogWarning("STC Parse exception  "+e.ToString());
            }

          
            // Returned even after a caught exception, so a caller can see OK while the lists are
            // only partly filled.
            return code;
        }
        public List<cellMap> BoxReward
        {
            get { return boxReward; }
        }
        
        public List<glorySupply> Supply
        {
            get { return supply; }
        }
    }
}
