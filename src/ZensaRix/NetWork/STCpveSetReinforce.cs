/*
 * Parses the reply to setting a reinforcement card, which carries nothing beyond its status code,
 * so Parse only converts code to ErrorCode and returns it.
 */
using ZensaRix.Util;
using SimpleJson;
using System;
using System.Collections.Generic;

namespace ZensaRix.NetWork
{
    /// <summary>
    /// 设置增援卡(类别： pve，作用域： response，响应推送： playerPveEmpty)
    /// </summary>
    public class STCpveSetReinforce : STCObject
    {
        public STCpveSetReinforce()
		{
		}

        public override ErrorCode Parse(JsonObject jo)
        {
            try
            {
                code = (ErrorCode)Convert.ToInt32(jo["code"]);
                // No payload fields are read on success, so the returned code is the whole result.
                if (code == ErrorCode.OK)
                {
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
	}
}
