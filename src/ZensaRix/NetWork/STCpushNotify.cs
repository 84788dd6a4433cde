/*
 * Parses a push notice into an integer message type and a message string, both required when the
 * status code is ErrorCode.OK.
 */
using ZensaRix.Util;
using SimpleJson;
using System;
using System.Collections.Generic;

namespace ZensaRix.NetWork
{
    /// <summary>
    /// 推送提示信息(类别： notify，作用域： notify，响应推送： playerPushNotify)
    /// </summary>
    public class STCpushNotify : STCObject
    {
        private int messageType;
        private string message;

        public STCpushNotify()
		{
		}

        public override ErrorCode Parse(JsonObject jo)
        {
            try
            {
                code = (ErrorCode)Convert.ToInt32(jo["code"]);
                if (code == ErrorCode.OK)
                {
                    // Neither key is guarded, and order matters: a missing messageType throws
                    // before message is read. Convert.ToInt32 returns 0 for a JSON null and throws
                    // OverflowException on values beyond the int range, and both cases are caught
                    // below.
                    messageType = Convert.ToInt32(jo["messageType"]);
                    message = jo["message"] as string;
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

        public int MessageType { get { return messageType; } }
        public string Message { get { return message; } }
	}
}
