/*
 * Parses the reply to a reinforcement-card request. On ErrorCode.OK, the optional reinforceCard
 * object is turned into a playerCard exposed by ReinforceCard.
 */
using ZensaRix.Util;
using SimpleJson;
using System;
using System.Collections.Generic;

namespace ZensaRix.NetWork
{
    /// <summary>
    /// 获取增援卡(类别： pve，作用域： response，响应推送： playerCard)
    /// </summary>
    public class STCpveGetReinforce : STCObject
    {
        /// <summary>
        /// Stays null when the code is not OK, when the key is absent, or when parsing throws, so
        /// callers must check it for null before use.
        /// </summary>
        private playerCard reinforceCard;

        public STCpveGetReinforce()
		{
		}

        public override ErrorCode Parse(JsonObject jo)
        {
            try
            {
                code = (ErrorCode)Convert.ToInt32(jo["code"]);
                if (code == ErrorCode.OK)
                {
                    if (jo.ContainsKey("reinforceCard"))
                    {
                        reinforceCard = playerCard.Parse(jo["reinforceCard"] as JsonObject);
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

        public playerCard ReinforceCard { get { return reinforceCard; } }
	}
}
