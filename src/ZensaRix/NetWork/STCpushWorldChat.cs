/*
 * Parses a world chat push. Parse reads the status code and, only on ErrorCode.OK, turns each
 * entry of the optional chats array into a chatMessage exposed by Chats. It matches the guild chat
 * reply field for field, and exceptions are logged rather than thrown.
 */
using ZensaRix.Util;
using SimpleJson;
using System;
using System.Collections.Generic;

namespace ZensaRix.NetWork
{
    /// <summary>
    /// 世界聊天(类别： chat，作用域： notify，响应推送： chatMessage)
    /// </summary>
    public class STCpushWorldChat : STCObject
    {
        private List<chatMessage> chats = new List<chatMessage>();

        public STCpushWorldChat()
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
                        // A chats value that is not an array makes the cast yield null, so Count
                        // throws a NullReferenceException. The general catch logs it, leaving
                        // Chats empty.
                        var jaChats = jo["chats"] as List<object>;
                        var countChats = jaChats.Count;
                        for (var i = 0; i < countChats; i++)
                        {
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
