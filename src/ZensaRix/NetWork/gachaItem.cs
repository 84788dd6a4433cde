/*
 * Holds one gacha result, its items plus three integer values, and converts it to and from a
 * SimpleJson object. Parse checks each key before reading it, so a missing key leaves that field
 * at zero instead of aborting.
 */
using System;
using System.Collections.Generic;
using SimpleJson;
using ZensaRix.Util;

namespace ZensaRix.NetWork
{
    public class gachaItem
 {
        public List<itemInfo> items = new List<itemInfo>();

        public int soulNumber;

    public int isCard2Soul;

    public int isNewCard;

		public gachaItem ()
		{
		}
        public JsonObject toJsonObject()
        {
            JsonObject jo = new JsonObject();
            jo.Add("items", items);
            jo.Add("soulNumber", soulNumber);
            jo.Add("isCard2Soul", isCard2Soul);
            jo.Add("isNewCard", isNewCard);
            return jo;
        }

        public static gachaItem Parse(JsonObject jo)
        {
            gachaItem o = new gachaItem();
            try
            {
                if (jo.ContainsKey("items"))
                {
                    // If items is present but is not a JSON array, the cast yields null and the
                    // Count access throws, which skips soulNumber and the two flags.
                    List<object> temp1 = jo["items"] as List<object>;
                    for (int i = 0, count = temp1.Count; i < count; i++)
                    {
                        o.items.Add(itemInfo.Parse(temp1[i] as JsonObject));
                    }
                }
                if (jo.ContainsKey("soulNumber"))
                {
                    o.soulNumber = System.Convert.ToInt32(jo["soulNumber"]);
                }
                if (jo.ContainsKey("isCard2Soul"))
                {
                    o.isCard2Soul = System.Convert.ToInt32(jo["isCard2Soul"]);
                }
                if (jo.ContainsKey("isNewCard"))
                {
                    o.isNewCard = System.Convert.ToInt32(jo["isNewCard"]);
                }
            }
            catch (Exception ex)
            {
                Logger.LogWarning("TOC Parse exception  " + ex.ToString());
            }
            // Callers get an object even after a failed parse, so a zero field may mean either
            // absent or unparsed data.
            return o;
        }
    }
}
