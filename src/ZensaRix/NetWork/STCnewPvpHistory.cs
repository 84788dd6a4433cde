/*
 * Reads a PVP history reply. It takes the inherited code and, only when that code is OK, parses
 * the pvpHis object for PvpHis.
 */
using System;
using System.Collections.Generic;
using SimpleJson;
using ZensaRix.Util;
using ZensaRix.Db;


namespace ZensaRix.NetWork
{
    public class STCnewPvpHistory : STCObject
    {
        private pvpHistory pvpHis;

        public STCnewPvpHistory()
        {
        }

        public override ErrorCode Parse(JsonObject jo)
        {
            try
            {
                code = (ErrorCode)Convert.ToInt32(jo["code"]);
                if (code == ErrorCode.OK)
                {
                    // pvpHis is read with no ContainsKey check. If that lookup throws, the warning
                    // is logged, PvpHis stays null and OK is still returned.
                    JsonObject PvpHisJA = jo["pvpHis"] as JsonObject;
                    pvpHis = pvpHistory.Parse(PvpHisJA);
                }
            }
            catch (KeyNotFoundException e)
            {
                Logger.LogWarning("STC Parse KeyNotFoundException  " + e.ToString());
            }
            catch (Exception e)
            {
                Logger.LogWarning("STC Parse exception  " + e.ToString());
            }
            return code;
        }
        public pvpHistory PvpHis
        {
            get
            {
                return pvpHis;
            }
        }
    }
}
