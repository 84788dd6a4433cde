/*
 * Parses the PVP-start reply into cards, building, player formations, NPC formations, equipment
 * buffs and the PVP count, read by Parse in that order and exposed by getters. The four lists are
 * created empty with the object, and Parse only appends to them, so each instance should parse one
 * reply. A failure at any key leaves all later keys unread while Parse returns OK.
 */
using System;
using System.Collections.Generic;
using SimpleJson;
using ZensaRix.Util;

namespace ZensaRix.NetWork {
	/// <summary>
	/// Reply to CTSpvpStart (backend.mapHandler.pvpStart). Parse stops at a code other than OK;
	/// every other key is optional. Building, PvpCount stay null when absent.
	/// </summary>
	public class STCpvpStart : STCObject {
		private List<playerCard> card = new List<playerCard>();
		/// <summary>
		/// This is set only when the building key is present and is otherwise null, so callers must
		/// check it before use.
		/// </summary>
		private playerBuilding building;
		private List<playerForm> form = new List<playerForm>();
		private List<formInfo> npcForm = new List<formInfo>();
		private List<bufInfo> eqptBuf = new List<bufInfo>();
		private playerPvpCount pvpCount;

		public STCpvpStart() {
		}

		public override ErrorCode Parse(JsonObject jo) {
			try {
				this.code = (ErrorCode)Convert.ToInt32(jo["code"]);
				if (code != ErrorCode.OK) {
					return code;
				}
				if (jo.ContainsKey("card")) {
					List<object> arr = jo["card"] as List<object>;
					for (int i = 0, count = arr.Count; i < count; i++) {
						this.card.Add(playerCard.Parse(arr[i] as JsonObject));
					}
				}
				if (jo.ContainsKey("building")) {
					this.building = playerBuilding.Parse(jo["building"] as JsonObject);
				}
				if (jo.ContainsKey("form")) {
					List<object> arr = jo["form"] as List<object>;
					for (int i = 0, count = arr.Count; i < count; i++) {
						this.form.Add(playerForm.Parse(arr[i] as JsonObject));
					}
				}
				// npcForm elements go through formInfo.Parse, not playerForm.Parse, so they are a
				// different type from the entries in form.
				if (jo.ContainsKey("npcForm")) {
					List<object> arr = jo["npcForm"] as List<object>;
					for (int i = 0, count = arr.Count; i < count; i++) {
						this.npcForm.Add(formInfo.Parse(arr[i] as JsonObject));
					}
				}
				if (jo.ContainsKey("eqptBuf")) {
					List<object> arr = jo["eqptBuf"] as List<object>;
					for (int i = 0, count = arr.Count; i < count; i++) {
						this.eqptBuf.Add(bufInfo.Parse(arr[i] as JsonObject));
					}
				}
				if (jo.ContainsKey("pvpCount")) {
					// This is the last key read; any exception earlier in Parse leaves it null
					// even when the server sent it.
					this.pvpCount = playerPvpCount.Parse(jo["pvpCount"] as JsonObject);
				}
			}
			catch (KeyNotFoundException exp) {
				Logger.LogWarning("STC Parse KeyNotFoundException  " + exp.ToString());
			}
			catch (Exception exp) {
				Logger.LogWarning("STC Parse exception  " + exp.ToString());
			}
			return this.code;
		}

		public List<playerCard> Card {
			get {
				return this.card;
			}
		}

		public playerBuilding Building {
			get {
				return this.building;
			}
		}

		public List<playerForm> Form {
			get {
				return this.form;
			}
		}

		public List<formInfo> NpcForm {
			get {
				return this.npcForm;
			}
		}

		public List<bufInfo> EqptBuf {
			get {
				return this.eqptBuf;
			}
		}

		public playerPvpCount PvpCount {
			get {
				return this.pvpCount;
			}
		}
	}
}
