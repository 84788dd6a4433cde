/*
 * Reads the friend-energy listing reply into a friend list and three counters, which the getters
 * expose after Parse has run. The friend list is read first. A failure inside it leaves maxFriend
 * and both counts unread, while the returned code is still OK.
 */
using System;
using System.Collections.Generic;
using SimpleJson;
using ZensaRix.Util;

namespace ZensaRix.NetWork {
	/// <summary>
	/// Reply to CTSlistEnergy (backend.friendHandler.listEnergy). Parse stops at a code other than
	/// OK; every other key is optional.
	/// </summary>
	public class STClistEnergy : STCObject {
		private List<playerFriend> friends = new List<playerFriend>();
		private int maxFriend;
		private int recieve_count;
		private int send_count;

		public STClistEnergy() {
		}

		public override ErrorCode Parse(JsonObject jo) {
			try {
				// Any int is accepted as an ErrorCode, even one the enum does not name. A value
				// beyond int range throws OverflowException and leaves the previous code in place.
				this.code = (ErrorCode)Convert.ToInt32(jo["code"]);
				if (code != ErrorCode.OK) {
					return code;
				}
				if (jo.ContainsKey("friends")) {
					List<object> arr = jo["friends"] as List<object>;
					for (int i = 0, count = arr.Count; i < count; i++) {
						this.friends.Add(playerFriend.Parse(arr[i] as JsonObject));
					}
				}
				if (jo.ContainsKey("maxFriend")) {
					this.maxFriend = Convert.ToInt32(jo["maxFriend"]);
				}
				if (jo.ContainsKey("recieve_count")) {
					this.recieve_count = Convert.ToInt32(jo["recieve_count"]);
				}
				if (jo.ContainsKey("send_count")) {
					this.send_count = Convert.ToInt32(jo["send_count"]);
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

		/// <summary>
		/// Returns the live list, not a copy, so changes made by a caller show up in this reply.
		/// </summary>
		public List<playerFriend> Friends {
			get {
				return this.friends;
			}
		}

		public int MaxFriend {
			get {
				return this.maxFriend;
			}
		}

		public int Recieve_count {
			get {
				return this.recieve_count;
			}
		}

		public int Send_count {
			get {
				return this.send_count;
			}
		}
	}
}
