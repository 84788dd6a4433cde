/*
 * Converts a daily purchase record between its fields and a SimpleJson object: toJsonObject writes
 * the four values under their field names, and Parse reads them back, filling items through
 * cellMap.Parse.
 */
using System;
using System.Collections.Generic;
using SimpleJson;
using ZensaRix.Util;

namespace ZensaRix.NetWork
{
    public class dailyPurchase
    {
        public int showID;
		public List<cellMap> items = new List<cellMap>();
        public int purchaseNum;
        public int gift;

		public dailyPurchase ()
		{
		}
        public JsonObject toJsonObject()
        {
            JsonObject jo = new JsonObject();
            jo.Add("showID", showID);
            // The items list itself is stored, not converted element by element, so later changes
            // to items show up in the returned object.
            jo.Add("items", items);
            jo.Add("purchaseNum", purchaseNum);
            jo.Add("gift", gift);
            return jo;
        }

        public static dailyPurchase Parse(JsonObject jo)
        {
            dailyPurchase o = new dailyPurchase();
            try
            {
                // This is read without a key check, unlike items; any failure jumps to the catch
                // and leaves this and every later field at its default.
                o.showID = System.Convert.ToInt32(jo["showID"]);
                if (jo.ContainsKey("items"))
                {
                    List<object> temp1 = jo["items"] as List<object>;
                    for (int i = 0, count = temp1.Count; i < count; i++)
                    {
                        o.items.Add(cellMap.Parse(temp1[i] as JsonObject));
                    }
                }
                o.purchaseNum = System.Convert.ToInt32(jo["purchaseNum"]);
                o.gift = System.Convert.ToInt32(jo["gift"]);
            }
            catch (Exception ex)
            {
                Logger.LogWarning("TOC Parse exception  " + ex.ToString());
            }
            return o;
        }
    }
}
