/*
 * Reads a server reply's result code and, when it is OK, one dailyPurchase object from its
 * "updates" field, which Updates then exposes.
 */
using System;
using SimpleJson;

namespace ZensaRix.NetWork
{
    public class STCupdateDailyPurchaseGift : STCObject
    {
        private dailyPurchase updates;

        public STCupdateDailyPurchaseGift()
        {
        }

        public override ErrorCode Parse(JsonObject jo)
        {
            try
            {
                code = (ErrorCode)Convert.ToInt32(jo["code"]);
                if (code == ErrorCode.OK)
                {
                    // If "updates" is absent, the lookup throws KeyNotFoundException, which is
                    // logged below. Updates then stays null while the OK code already read is
                    // returned.
                    JsonObject o = jo["updates"] as JsonObject;
                    updates = dailyPurchase.Parse(o);
                }
            }
            catch (System.Collections.Generic.KeyNotFoundException e)
            {
                ZensaRix.Util.Logger.LogWarning("STC Parse KeyNotFoundException  " + e.ToString());
            }
            catch (Exception e)
            {
                ZensaRix.Util.Logger.LogWarning("STC Parse exception  " + e.ToString());
            }
            return code;
        }

        public dailyPurchase Updates
        {
            get { return updates; }
        }
    }
}
