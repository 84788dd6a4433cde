/*
 * Parses a roulette award reply: when the status code is OK, the optional "awards" array becomes
 * rouletteAward entries and the optional "limits" array becomes cellMap entries. Each kind goes
 * into its own list behind the Awards and Limits properties. Parse appends to both lists and never
 * clears them.
 */
using System;
using System.Collections.Generic;

using SimpleJson;
using Logger = ZensaRix.Util.Logger;



namespace ZensaRix.NetWork{
    public class STCgetRouletteAwardInfo: STCObject {
        List<rouletteAward> awards=new List<rouletteAward>();
        List<cellMap> limits = new List<cellMap>();

        public STCgetRouletteAwardInfo()
		{

		}
        public override ErrorCode Parse(JsonObject jo)
        {
			try {
				code=(ErrorCode)Convert.ToInt32(jo["code"]);
                if (code == ErrorCode.OK)
                {


                    if (jo.ContainsKey("awards"))
                    {
                        // If "awards" is not an array, the as cast gives null and Count throws;
                        // the catch logs it and "limits" is then never read.
                        List<object> arr2 = jo["awards"] as List<object>;
                        for (int i = 0, imax = arr2.Count; i < imax; i++)
                        {
                            awards.Add(rouletteAward.Parse(arr2[i] as JsonObject));
                        }
                    }

                    // Runs only after the awards loop has finished, so a failure there leaves this
                    // reply's limits unread.
                    if (jo.ContainsKey("limits"))
                    {
                        List<object> arr2 = jo["limits"] as List<object>;
                        for (int i = 0, imax = arr2.Count; i < imax; i++)
                        {
                            limits.Add(cellMap.Parse(arr2[i] as JsonObject));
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
        public List<rouletteAward> Awards
        {
            get { return awards; }
        }
        
        public List<cellMap> Limits
        {
            get { return limits; }
        }
    }
}
