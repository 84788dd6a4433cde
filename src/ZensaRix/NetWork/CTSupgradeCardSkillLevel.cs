/*
 * Request for route backend.cardHandler.upgradeCardSkillLevel that names a card by card_id and one
 * of its skills by skillIndex.
 */
using UnityEngine;
using System;
using ZensaRix.Event;
using ZensaRix.Db;
using ZensaRix.Util;
using SimpleJson;

namespace ZensaRix.NetWork {
	public class CTSupgradeCardSkillLevel : CTSObject {
		int card_id;
		int skillIndex;
		
		public CTSupgradeCardSkillLevel() : base("backend.cardHandler.upgradeCardSkillLevel") {
			
		}

        override public JsonObject DeserializeObject() {
            JsonObject jo = new JsonObject();
            // Both integers are always sent. The keys mix the snake case card_id with the camel
            // case skillIndex, and renaming either key changes what the route receives.
            jo.Add("card_id" , card_id);
            jo.Add("skillIndex" , skillIndex);
            return jo;
        }
        
		public 	System.Int32 Card_id {
			get {
				return card_id;
			}
			set {
				card_id = value;
			}
		}
	
		public 	System.Int32 SkillIndex {
			get {
				return skillIndex;
			}
			set {
				skillIndex = value;
			}
		}
	
	}
}
