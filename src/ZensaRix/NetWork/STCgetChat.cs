/*
 * Reads a server JSON reply into a status code and, when it is OK, a list of chatMessage entries
 * from the "chats" array. A missing "chats" key leaves the list empty. Any exception is logged as
 * a warning, and Parse still returns the code.
 */
using UnityEngine;
using SimpleJson;
using ZensaRix.Util;
using System;
using System.Collections.Generic;

namespace ZensaRix.NetWork
{
    public class STCgetChat : STCObject
    {
        private List<chatMessage> chats = new List<chatMessage>();

        public STCgetChat()
            : base()
        {

        }

        public override ErrorCode Parse(JsonObject jo)
        {
            try{
                code = (ErrorCode)Convert.ToInt32(jo["code"]);
                if (code == ErrorCode.OK)
                {
                    if (jo.ContainsKey("chats"))
                    {
                        List<object> tmp_chats = jo["chats"] as List<object>;
                        for (int _i = 0; _i < tmp_chats.Count; _i++)
                        {
                            // Each element is passed to chatMessage.Parse through an as-cast, so
                            // an element that is not an object reaches it as null.
                            chats.Add(chatMessage.Parse(tmp_chats[_i] as JsonObject));
                        }
                    }
                }

            }catch(KeyNotFoundException e){
				Logger.LogWarning("STC Parse KeyNotFoundException  " + e.ToString());
			}catch(Exception e){
				Logger.LogWarning("STC Parse exception  " + e.ToString());
			}
            return code;
        }

        public List<chatMessage> Chats
        {
            get { return chats; }
        }

    }
}
