/*
 * Carries a drop's gold, experience and item list, and moves it to and from a SimpleJson object;
 * Parse fills items through itemInfo.Parse and tolerates absent keys.
 */
using System;
using System.Collections.Generic;
using SimpleJson;
using ZensaRix.Util;

namespace ZensaRix.NetWork
{
    public class dropRewards
    {
        public int reward_gold;
        public int reward_exp;
        public List<itemInfo> items = new List<itemInfo>();


		public dropRewards ()
		{
		}
        public JsonObject toJsonObject()
        {
            JsonObject jo = new JsonObject();
            jo.Add("reward_gold", reward_gold);
            jo.Add("reward_exp", reward_exp);
            jo.Add("items", items);
            return jo;
        }

        public static dropRewards Parse(JsonObject jo)
        {
            dropRewards o = new dropRewards();
            try
            {
                if (jo.ContainsKey("reward_gold"))
                {
                    // Convert.ToInt32 rounds a fractional JSON number to the nearest integer, with
                    // ties going to even, so 2.5 becomes 2; a value outside the int range throws.
                    o.reward_gold = System.Convert.ToInt32(jo["reward_gold"]);
                }
                if (jo.ContainsKey("reward_exp"))
                {
                    o.reward_exp = System.Convert.ToInt32(jo["reward_exp"]);
                }
                if (jo.ContainsKey("items"))
                {
                    List<object> temp1 = jo["items"] as List<object>;
                    for (int i = 0, count = temp1.Count; i < count; i++)
                    {
                        o.items.Add(itemInfo.Parse(temp1[i] as JsonObject));
                    }
                }
            }
            catch (Exception ex)
            {
                // Parse never throws: the error is only logged, and the object is returned with
                // whatever fields were set before the failure.
                Logger.LogWarning("TOC Parse exception  " + ex.ToString());
            }
            return o;
        }
    }
}
