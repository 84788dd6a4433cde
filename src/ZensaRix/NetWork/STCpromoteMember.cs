/*
 * Turns a JSON reply from the server into a typed result. Parse reads the status code, and only
 * when it equals ErrorCode.OK does it read the optional guild object, which the Guild property
 * then exposes. Parse errors are logged instead of thrown.
 */
using ZensaRix.Util;
using SimpleJson;
using System;
using System.Collections.Generic;

namespace ZensaRix.NetWork
{
    /// <summary>
    /// 晋升成员(类别： guild，作用域： notify，响应推送： playerGuild)
    /// </summary>
    public class STCpromoteMember : STCObject
    {
        private playerGuild guild;

        public STCpromoteMember()
		{
		}

        public override ErrorCode Parse(JsonObject jo)
        {
            try
            {
                // A missing "code" key throws here, so the catch below logs it and Parse returns
                // whatever value the code field already held.
                code = (ErrorCode)Convert.ToInt32(jo["code"]);
                if (code == ErrorCode.OK)
                {
                    if (jo.ContainsKey("guild"))
                    {
                        guild = playerGuild.Parse(jo["guild"] as JsonObject);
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

        public playerGuild Guild { get { return guild; } }
	}
}
