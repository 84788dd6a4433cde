/*
 * Chat request for route backend.chatHandler.sendChat; the payload always holds both the channel
 * and the message keys.
 */
using UnityEngine;
using System;
using ZensaRix.Event;
using ZensaRix.Db;
using ZensaRix.Util;
using SimpleJson;

namespace ZensaRix.NetWork {
	public class CTSsendChat : CTSObject {
		int channel;
		string message;
		
		public CTSsendChat() : base("backend.chatHandler.sendChat") {
			
		}

        override public JsonObject DeserializeObject() {
            JsonObject jo = new JsonObject();
            jo.Add("channel" , channel);
            // A message that was never set stays null and is still added, unlike CTSsetGuild,
            // which leaves out an empty slogan.
            jo.Add("message" , message);
            return jo;
        }
        
		public 	System.Int32 Channel {
			get {
				return channel;
			}
			set {
				channel = value;
			}
		}
	
		public 	System.String Message {
			get {
				return message;
			}
			set {
				message = value;
			}
		}
	
	}
}
