/*
 * Holds curStage, cnt and maxCnt alongside lists of formations, used ids, reward cells, supplies,
 * stage card updates and cards, plus one gloryTower. It maps all of these to and from a
 * JsonObject. Parse builds nested values through each element type's own Parse and reads scalars
 * and lists in declaration order. Any read that throws outside those nested calls cuts off
 * everything after it.
 */
using System;
using System.Collections.Generic;


using ZensaRix.Util;

using SimpleJson;

namespace ZensaRix.NetWork {
	public class playerGlory {
		public int curStage;
		public List<playerForm> forms = new List<playerForm>();
		/// <summary>
		/// useds holds plain integers, so Parse converts each array element directly instead of
		/// calling a nested Parse.
		/// </summary>
		public List<int> useds = new List<int>();
		public int cnt;
		public gloryTower towerInfo;
		public List<cellMap> rewardItem = new List<cellMap>();
		public List<glorySupply> supply = new List<glorySupply>();
		public List<gloryFormUpdate> stageCard = new List<gloryFormUpdate>();
		public int maxCnt;
		public List<gloryCard> cards = new List<gloryCard>();

		public playerGlory() {
		}

		public JsonObject toJsonObject() {
			JsonObject jo = new JsonObject();
			jo.Add("curStage", curStage);
			jo.Add("forms", forms);
			jo.Add("useds", useds);
			jo.Add("cnt", cnt);
			jo.Add("towerInfo", towerInfo);
			jo.Add("rewardItem", rewardItem);
			jo.Add("supply", supply);
			jo.Add("stageCard", stageCard);
			jo.Add("maxCnt", maxCnt);
			jo.Add("cards", cards);

			return jo;
		}

		public static playerGlory Parse(JsonObject jo) {
			playerGlory v = new playerGlory();
			
			try {
				v.curStage = Convert.ToInt32(jo["curStage"]);
				if ( jo.ContainsKey("forms") ) {
					List<object> arr = jo["forms"] as List<object>;
					for ( int i = 0; i < arr.Count; i++ ) {
						v.forms.Add(playerForm.Parse(arr[i] as JsonObject));
					}
				}
				if ( jo.ContainsKey("useds") ) {
					List<object> arr = jo["useds"] as List<object>;
					for ( int i = 0; i < arr.Count; i++ ) {
						v.useds.Add(Convert.ToInt32(arr[i]));
					}
				}
				// cnt is unguarded and read between the list blocks. If forms or useds is not an
				// array, the catch is reached first and cnt stays 0.
				v.cnt = Convert.ToInt32(jo["cnt"]);
				// towerInfo stays null without its key. With the key but a non-object value,
				// gloryTower.Parse(null) logs and returns a tower with all stats 0.
				if ( jo.ContainsKey("towerInfo") ) {
					JsonObject o =  jo["towerInfo"] as JsonObject;
					v.towerInfo = gloryTower.Parse(o);
				}
				if ( jo.ContainsKey("rewardItem") ) {
					List<object> arr = jo["rewardItem"] as List<object>;
					for ( int i = 0; i < arr.Count; i++ ) {
						v.rewardItem.Add(cellMap.Parse(arr[i] as JsonObject));
					}
				}
				if ( jo.ContainsKey("supply") ) {
					List<object> arr = jo["supply"] as List<object>;
					for ( int i = 0; i < arr.Count; i++ ) {
						v.supply.Add(glorySupply.Parse(arr[i] as JsonObject));
					}
				}
				if ( jo.ContainsKey("stageCard") ) {
					List<object> arr = jo["stageCard"] as List<object>;
					for ( int i = 0; i < arr.Count; i++ ) {
						v.stageCard.Add(gloryFormUpdate.Parse(arr[i] as JsonObject));
					}
				}
				// maxCnt is the last unguarded read, so a bad value here leaves cards empty even
				// when the cards key is present.
				v.maxCnt = Convert.ToInt32(jo["maxCnt"]);
				if ( jo.ContainsKey("cards") ) {
					List<object> arr = jo["cards"] as List<object>;
					for ( int i = 0; i < arr.Count; i++ ) {
						v.cards.Add(gloryCard.Parse(arr[i] as JsonObject));
					}
				}
			}
			catch ( Exception ex ) {
				Logger.LogWarning("TOC Parse exception  "+ex.ToString());
			}

			return v;
		}
	}
}
