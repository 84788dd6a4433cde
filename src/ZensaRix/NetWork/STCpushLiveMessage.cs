/*
 * Parses a live-message push into a message string and a list of string variables, read only when
 * the status code is ErrorCode.OK. Exceptions are logged, and Parse still returns the code.
 */
using ZensaRix.Util;
using SimpleJson;
using System;
using System.Collections.Generic;

namespace ZensaRix.NetWork
{
    /// <summary>
    /// 直播信息(类别： notify，作用域： notify，响应推送： playerLiveMessage)
    /// </summary>
    public class STCpushLiveMessage : STCObject
    {
        private string message;
        private List<string> variable = new List<string>();

        public STCpushLiveMessage()
		{
		}

        public override ErrorCode Parse(JsonObject jo)
        {
            try
            {
                code = (ErrorCode)Convert.ToInt32(jo["code"]);
                if (code == ErrorCode.OK)
                {
                    // Unlike variable, message has no ContainsKey guard. If it is absent, the
                    // KeyNotFoundException skips variable too, and a non-string value becomes null
                    // through the as cast.
                    message = jo["message"] as string;
                    if (jo.ContainsKey("variable"))
                    {
                        var jaVariable = jo["variable"] as List<object>;
                        var countVariable = jaVariable.Count;
                        for (var i = 0; i < countVariable; i++)
                        {
                            // The direct cast throws on a non-string element, which stops the loop
                            // and keeps the earlier strings. A JSON null element is added as null.
                            variable.Add((string)jaVariable[i]);
                        }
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

        public string Message { get { return message; } }
        public List<string> Variable { get { return variable; } }
	}
}
