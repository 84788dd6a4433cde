/*
 * Reads a server reply's result code and, on OK, the "shop" object, converted by shopStatus.Parse
 * into the Shop property.
 */
using System;
using SimpleJson;

namespace ZensaRix.NetWork
{
    public class STCupdateEnergyGoldShop : STCObject
    {
        private shopStatus shop;

        public STCupdateEnergyGoldShop()
        {
        }

        public override ErrorCode Parse(JsonObject jo)
        {
            try
            {
                code = (ErrorCode)Convert.ToInt32(jo["code"]);
                if (code == ErrorCode.OK)
                {
                    // A missing "shop" key throws and is only logged, so Parse can return OK with
                    // Shop still null. A value that is not an object reaches shopStatus.Parse as
                    // null.
                    JsonObject s = jo["shop"] as JsonObject;
                    shop = shopStatus.Parse(s);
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

        public shopStatus Shop
        {
            get { return shop; }
        }
    }
}
