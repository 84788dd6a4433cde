/*
 * Parses the end-of-PVP reply. On ErrorCode.OK it reads up to four optional fields: a pvp count
 * record, a pvp stage record, and a resource type and quantity pair. Each field is guarded by
 * ContainsKey, so any subset may be present. Absent fields stay null or 0, and exceptions are
 * logged while Parse still returns the status code.
 */
using ZensaRix.Util;
using SimpleJson;
using System;
using System.Collections.Generic;

namespace ZensaRix.NetWork
{
    /// <summary>
    /// PVP结束(类别： stage，作用域： response，响应推送： playerPvpCount，playerPvpStage)
    /// </summary>
    public class STCpvpEnd : STCObject
    {
        private playerPvpCount pvpCount;
        private playerPvpStage pvpStage;
        private int resourceType;
        private int resourceQuantity;

        public STCpvpEnd()
		{
		}

        public override ErrorCode Parse(JsonObject jo)
        {
            try
            {
                code = (ErrorCode)Convert.ToInt32(jo["code"]);
                if (code == ErrorCode.OK)
                {
                    if (jo.ContainsKey("pvpCount"))
                    {
                        pvpCount = playerPvpCount.Parse(jo["pvpCount"] as JsonObject);
                    }
                    if (jo.ContainsKey("pvpStage"))
                    {
                        pvpStage = playerPvpStage.Parse(jo["pvpStage"] as JsonObject);
                    }
                    // Resource type and quantity are read separately, so a reply can carry one
                    // without the other. Convert.ToInt32 rounds a fractional JSON number to the
                    // nearest even integer on ties, for example 2.5 to 2 and 3.5 to 4.
                    if (jo.ContainsKey("resourceType"))
                    {
                        resourceType = Convert.ToInt32(jo["resourceType"]);
                    }
                    if (jo.ContainsKey("resourceQuantity"))
                    {
                        resourceQuantity = Convert.ToInt32(jo["resourceQuantity"]);
                    }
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

        public playerPvpCount PvpCount { get { return pvpCount; } }
        public playerPvpStage PvpStage { get { return pvpStage; } }
        public int ResourceType { get { return resourceType; } }
        public int ResourceQuantity { get { return resourceQuantity; } }
	}
}
