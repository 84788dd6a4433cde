/*
 * Parses a push announcing new mail. When the status code is ErrorCode.OK, each element of the
 * optional newMail array becomes a playerMail in the list that the NewMail property returns. A
 * missing array leaves the list empty rather than null, and exceptions are logged instead of
 * thrown.
 */
using ZensaRix.Util;
using SimpleJson;
using System;
using System.Collections.Generic;

namespace ZensaRix.NetWork
{
    /// <summary>
    /// 推送新邮件(类别： mail，作用域： notify，响应推送： playerMail)
    /// </summary>
    public class STCpushNewMail : STCObject
    {
        /// <summary>
        /// The list is created once and only appended to, so it is never null, and repeated Parse
        /// calls on one instance accumulate mail.
        /// </summary>
        private List<playerMail> newMail = new List<playerMail>();

        public STCpushNewMail()
		{
		}

        public override ErrorCode Parse(JsonObject jo)
        {
            try
            {
                code = (ErrorCode)Convert.ToInt32(jo["code"]);
                if (code == ErrorCode.OK)
                {
                    if (jo.ContainsKey("newMail"))
                    {
                        var jaNewMail = jo["newMail"] as List<object>;
                        var countNewMail = jaNewMail.Count;
                        for (var i = 0; i < countNewMail; i++)
                        {
                            newMail.Add(playerMail.Parse(jaNewMail[i] as JsonObject));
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

        public List<playerMail> NewMail { get { return newMail; } }
	}
}
