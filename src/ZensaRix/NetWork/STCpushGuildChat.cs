/*
 * Parses a guild chat push. Parse reads the status code, and only when it is ErrorCode.OK builds
 * one chatMessage per element of the optional chats array, which the Chats property hands out.
 * Failures are logged, not thrown.
 */
using ZensaRix.Util;
using SimpleJson;
using System;
using System.Collections.Generic;

namespace ZensaRix.NetWork
{
    /// <summary>
    /// 公会聊天(类别： chat，作用域： notify，响应推送： chatMessage)
    /// </summary>
    public class STCpushGuildChat : STCObject
    {
        private List<chatMessage> chats = new List<chatMessage>();

        public STCpushGuildChat()
		{
		}

        public override ErrorCode Parse(JsonObject jo)
        {
            try
            {
                code = (ErrorCode)Convert.ToInt32(jo["code"]);
                if (code == ErrorCode.OK)
                {
                    if (jo.ContainsKey("chats"))
                    {
                        var jaChats = jo["chats"] as List<object>;
                        var countChats = jaChats.Count;
                        for (var i = 0; i < countChats; i++)
                        {
                            // If one element's parse throws, the messages added before it stay in
                            // the list and the rest are skipped, because the catch ends the loop.
                            chats.Add(chatMessage.Parse(jaChats[i] as JsonObject));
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

        public List<chatMessage> Chats { get { return chats; } }
	}
}
