/*
 * Turns one server reply into typed fields, one per top-level JSON key, and exposes them through
 * read-only getters. Parse reads the status code first and looks at the payload only when it
 * equals ErrorCode.OK. Each key that is present goes to the matching type's static Parse. Arrays
 * are walked so that each element is parsed on its own, while plain numbers and strings are
 * converted in place. The getters only return what Parse stored, so their values mean something
 * only after Parse has run on this instance.
 */
using System;
using System.Collections.Generic;
using ZensaRix.Util;

namespace ZensaRix.NetWork {
	/// <summary>
	/// A key missing from the reply leaves its field at the default: null for single objects and
	/// strings, 0 for ints, and an empty list for lists, since every list field is created with the
	/// instance.
	/// </summary>
	public class STCentry : STCObject {
		private playerInfo info;
		
		private playerMeta meta;
		
		private List<playerPveStage> pve_stage = new List<playerPveStage>();
		
		private List<playerPvpStage> pvp_stage = new List<playerPvpStage>();
		
		private List<playerForm> form = new List<playerForm>();
		
		private List<playerCard> card = new List<playerCard>();
		
		private int guildID;
		
		private List<playerMail> mail = new List<playerMail>();
		
		private List<playerArmyCard> army = new List<playerArmyCard>();
		
		private List<pvpHistory> pvp_history = new List<pvpHistory>();
		
		private List<playerRune> rune = new List<playerRune>();
		
		private playerPackage player_pkg;
		
		private playerSign sign;
		
		private shopStatus shop;
		
		private List<playerMission> mission = new List<playerMission>();
		
		private List<playerMission> daily = new List<playerMission>();
		
		/// <summary>
		/// Kept as the raw text from the reply; because it is read with "as string", a numeric JSON
		/// value here would leave it null.
		/// </summary>
		private string serverTime;
		
		private playerPvpCount pvpCount;
		
		private arenaRank arenaInfo;
		
		private List<mapReward> mapRewards = new List<mapReward>();
		
		private activityStage activity_stage;
		
		private List<int> features = new List<int>();
		
		/// <summary>
		/// Stored as the int the server sent; nothing in this class maps it to a bool or checks its
		/// range.
		/// </summary>
		private int isActivityCodeClosed;
		
		private purchaseInfo purchase;
		
		private playerGlory glory;
		
		private gameConfig gameConfig;
		
		private List<actMission> act_quest = new List<actMission>();
		
		private int monthCardLeft;
		
		private gachaInfo gachaInfo;
		
		private gachaBox gachaBox;
		
		private List<cellMap> shopRefreshPrice = new List<cellMap>();
		
		private int weekCardLeft;
		
		private List<int> rouletteList = new List<int>();
		
		private List<validModules> validActivity = new List<validModules>();
		
		private dailyPurchase dailyPurchaseGift;
		
		private List<activityInfo> activitySettings = new List<activityInfo>();
		
		private int foundation;
		
		private int itemGiftID;
		
		private string purchaseMessage;
		
		private entryInfo entryInfo;
		
		public STCentry() {
		}
		
		/// <summary>
		/// Lists are only ever appended to and never cleared, so calling Parse twice on one
		/// instance doubles every list's entries. One try block wraps the whole body, so a failure
		/// at any key ends parsing there. Keys handled earlier stay filled and later ones keep
		/// their defaults, and the caller still gets back the code that was parsed.
		/// </summary>
		public override ErrorCode Parse(SimpleJson.JsonObject jo) {
			try {
				// A fractional value is rounded to the nearest integer with ties to even, so 2.5
				// gives 2 and 3.5 gives 4. A value outside the int range throws OverflowException,
				// which the general catch below logs.
				this.code = (ErrorCode)Convert.ToInt32(jo["code"]);
				// With any other code the payload keys are never read, so every field stays as it
				// was before the call.
				if(code == ErrorCode.OK) {
					if(jo.ContainsKey("info")) {
						// "as" yields null when the value is not a JSON object, and that null is
						// handed to playerInfo.Parse without a check.
						SimpleJson.JsonObject info_jo = jo["info"] as SimpleJson.JsonObject;
						this.info = playerInfo.Parse(info_jo);
					}
					if(jo.ContainsKey("meta")) {
						SimpleJson.JsonObject meta_jo = jo["meta"] as SimpleJson.JsonObject;
						this.meta = playerMeta.Parse(meta_jo);
					}
					if(jo.ContainsKey("pve_stage")) {
						// If "pve_stage" holds something other than an array, "as" yields null and
						// reading Count throws NullReferenceException. That stops parsing at this
						// key. An element that is not an object reaches playerPveStage.Parse as
						// null.
						List<System.Object> pve_stage_jo = jo["pve_stage"] as List<System.Object>;
						for(int i = 0, j = pve_stage_jo.Count; i < j; i++) {
							// Entries keep the order of the JSON array, so index i here matches
							// index i in the reply.
							this.pve_stage.Add(playerPveStage.Parse(pve_stage_jo[i] as SimpleJson.JsonObject));
						}
					}
					if(jo.ContainsKey("pvp_stage")) {
						List<System.Object> pvp_stage_jo = jo["pvp_stage"] as List<System.Object>;
						for(int i = 0, j = pvp_stage_jo.Count; i < j; i++) {
							this.pvp_stage.Add(playerPvpStage.Parse(pvp_stage_jo[i] as SimpleJson.JsonObject));
						}
					}
					if(jo.ContainsKey("form")) {
						List<System.Object> form_jo = jo["form"] as List<System.Object>;
						for(int i = 0, j = form_jo.Count; i < j; i++) {
							this.form.Add(playerForm.Parse(form_jo[i] as SimpleJson.JsonObject));
						}
					}
					if(jo.ContainsKey("card")) {
						List<System.Object> card_jo = jo["card"] as List<System.Object>;
						for(int i = 0, j = card_jo.Count; i < j; i++) {
							this.card.Add(playerCard.Parse(card_jo[i] as SimpleJson.JsonObject));
						}
					}
					if(jo.ContainsKey("guildID")) {
						// Convert.ToInt32 turns a JSON null into 0, so an explicit null and a
						// missing key both leave guildID at 0.
						this.guildID = Convert.ToInt32(jo["guildID"]);
					}
					if(jo.ContainsKey("mail")) {
						List<System.Object> mail_jo = jo["mail"] as List<System.Object>;
						for(int i = 0, j = mail_jo.Count; i < j; i++) {
							this.mail.Add(playerMail.Parse(mail_jo[i] as SimpleJson.JsonObject));
						}
					}
					if(jo.ContainsKey("army")) {
						List<System.Object> army_jo = jo["army"] as List<System.Object>;
						for(int i = 0, j = army_jo.Count; i < j; i++) {
							this.army.Add(playerArmyCard.Parse(army_jo[i] as SimpleJson.JsonObject));
						}
					}
					if(jo.ContainsKey("pvp_history")) {
						List<System.Object> pvp_history_jo = jo["pvp_history"] as List<System.Object>;
						for(int i = 0, j = pvp_history_jo.Count; i < j; i++) {
							this.pvp_history.Add(pvpHistory.Parse(pvp_history_jo[i] as SimpleJson.JsonObject));
						}
					}
					if(jo.ContainsKey("rune")) {
						List<System.Object> rune_jo = jo["rune"] as List<System.Object>;
						for(int i = 0, j = rune_jo.Count; i < j; i++) {
							this.rune.Add(playerRune.Parse(rune_jo[i] as SimpleJson.JsonObject));
						}
					}
					if(jo.ContainsKey("player_pkg")) {
						SimpleJson.JsonObject player_pkg_jo = jo["player_pkg"] as SimpleJson.JsonObject;
						this.player_pkg = playerPackage.Parse(player_pkg_jo);
					}
					if(jo.ContainsKey("sign")) {
						SimpleJson.JsonObject sign_jo = jo["sign"] as SimpleJson.JsonObject;
						this.sign = playerSign.Parse(sign_jo);
					}
					if(jo.ContainsKey("shop")) {
						SimpleJson.JsonObject shop_jo = jo["shop"] as SimpleJson.JsonObject;
						this.shop = shopStatus.Parse(shop_jo);
					}
					if(jo.ContainsKey("mission")) {
						List<System.Object> mission_jo = jo["mission"] as List<System.Object>;
						for(int i = 0, j = mission_jo.Count; i < j; i++) {
							this.mission.Add(playerMission.Parse(mission_jo[i] as SimpleJson.JsonObject));
						}
					}
					if(jo.ContainsKey("daily")) {
						List<System.Object> daily_jo = jo["daily"] as List<System.Object>;
						for(int i = 0, j = daily_jo.Count; i < j; i++) {
							// Uses the same element parser as "mission" but fills its own list, so
							// the two sets of entries never mix.
							this.daily.Add(playerMission.Parse(daily_jo[i] as SimpleJson.JsonObject));
						}
					}
					if(jo.ContainsKey("serverTime")) {
						this.serverTime = jo["serverTime"] as string;
					}
					if(jo.ContainsKey("pvpCount")) {
						SimpleJson.JsonObject pvpCount_jo = jo["pvpCount"] as SimpleJson.JsonObject;
						this.pvpCount = playerPvpCount.Parse(pvpCount_jo);
					}
					if(jo.ContainsKey("arenaInfo")) {
						SimpleJson.JsonObject arenaInfo_jo = jo["arenaInfo"] as SimpleJson.JsonObject;
						this.arenaInfo = arenaRank.Parse(arenaInfo_jo);
					}
					if(jo.ContainsKey("mapRewards")) {
						List<System.Object> mapRewards_jo = jo["mapRewards"] as List<System.Object>;
						for(int i = 0, j = mapRewards_jo.Count; i < j; i++) {
							this.mapRewards.Add(mapReward.Parse(mapRewards_jo[i] as SimpleJson.JsonObject));
						}
					}
					if(jo.ContainsKey("activity_stage")) {
						SimpleJson.JsonObject activity_stage_jo = jo["activity_stage"] as SimpleJson.JsonObject;
						this.activity_stage = activityStage.Parse(activity_stage_jo);
					}
					if(jo.ContainsKey("features")) {
						List<System.Object> features_jo = jo["features"] as List<System.Object>;
						for(int i = 0, j = features_jo.Count; i < j; i++) {
							// Each element is converted separately. A non-numeric string throws
							// FormatException partway through, leaving the features before it
							// already added and the rest of the reply unread.
							this.features.Add(Convert.ToInt32(features_jo[i]));
						}
					}
					if(jo.ContainsKey("isActivityCodeClosed")) {
						this.isActivityCodeClosed = Convert.ToInt32(jo["isActivityCodeClosed"]);
					}
					if(jo.ContainsKey("purchase")) {
						SimpleJson.JsonObject purchase_jo = jo["purchase"] as SimpleJson.JsonObject;
						this.purchase = purchaseInfo.Parse(purchase_jo);
					}
					if(jo.ContainsKey("glory")) {
						SimpleJson.JsonObject glory_jo = jo["glory"] as SimpleJson.JsonObject;
						this.glory = playerGlory.Parse(glory_jo);
					}
					if(jo.ContainsKey("gameConfig")) {
						SimpleJson.JsonObject gameConfig_jo = jo["gameConfig"] as SimpleJson.JsonObject;
						// The type-qualified call still resolves to the static Parse of type
						// gameConfig, even though this class has a field with the same name.
						this.gameConfig = gameConfig.Parse(gameConfig_jo);
					}
					if(jo.ContainsKey("act_quest")) {
						List<System.Object> act_quest_jo = jo["act_quest"] as List<System.Object>;
						for(int i = 0, j = act_quest_jo.Count; i < j; i++) {
							this.act_quest.Add(actMission.Parse(act_quest_jo[i] as SimpleJson.JsonObject));
						}
					}
					if(jo.ContainsKey("monthCardLeft")) {
						this.monthCardLeft = Convert.ToInt32(jo["monthCardLeft"]);
					}
					if(jo.ContainsKey("gachaInfo")) {
						SimpleJson.JsonObject gachaInfo_jo = jo["gachaInfo"] as SimpleJson.JsonObject;
						// The assignment target is the field, and the call is the static Parse of
						// the type of the same name. The same pattern holds for gachaBox below.
						this.gachaInfo = gachaInfo.Parse(gachaInfo_jo);
					}
					if(jo.ContainsKey("gachaBox")) {
						SimpleJson.JsonObject gachaBox_jo = jo["gachaBox"] as SimpleJson.JsonObject;
						this.gachaBox = gachaBox.Parse(gachaBox_jo);
					}
					if(jo.ContainsKey("shopRefreshPrice")) {
						List<System.Object> shopRefreshPrice_jo = jo["shopRefreshPrice"] as List<System.Object>;
						for(int i = 0, j = shopRefreshPrice_jo.Count; i < j; i++) {
							this.shopRefreshPrice.Add(cellMap.Parse(shopRefreshPrice_jo[i] as SimpleJson.JsonObject));
						}
					}
					if(jo.ContainsKey("weekCardLeft")) {
						this.weekCardLeft = Convert.ToInt32(jo["weekCardLeft"]);
					}
					if(jo.ContainsKey("rouletteList")) {
						List<System.Object> rouletteList_jo = jo["rouletteList"] as List<System.Object>;
						for(int i = 0, j = rouletteList_jo.Count; i < j; i++) {
							// Converted element by element like "features". A JSON null entry
							// becomes 0 rather than being skipped, so the list length always
							// equals the array length.
							this.rouletteList.Add(Convert.ToInt32(rouletteList_jo[i]));
						}
					}
					if(jo.ContainsKey("validActivity")) {
						List<System.Object> validActivity_jo = jo["validActivity"] as List<System.Object>;
						for(int i = 0, j = validActivity_jo.Count; i < j; i++) {
							this.validActivity.Add(validModules.Parse(validActivity_jo[i] as SimpleJson.JsonObject));
						}
					}
					if(jo.ContainsKey("dailyPurchaseGift")) {
						SimpleJson.JsonObject dailyPurchaseGift_jo = jo["dailyPurchaseGift"] as SimpleJson.JsonObject;
						this.dailyPurchaseGift = dailyPurchase.Parse(dailyPurchaseGift_jo);
					}
					if(jo.ContainsKey("activitySettings")) {
						List<System.Object> activitySettings_jo = jo["activitySettings"] as List<System.Object>;
						for(int i = 0, j = activitySettings_jo.Count; i < j; i++) {
							this.activitySettings.Add(activityInfo.Parse(activitySettings_jo[i] as SimpleJson.JsonObject));
						}
					}
					if(jo.ContainsKey("foundation")) {
						this.foundation = Convert.ToInt32(jo["foundation"]);
					}
					if(jo.ContainsKey("itemGiftID")) {
						this.itemGiftID = Convert.ToInt32(jo["itemGiftID"]);
					}
					if(jo.ContainsKey("purchaseMessage")) {
						this.purchaseMessage = jo["purchaseMessage"] as string;
					}
					if(jo.ContainsKey("entryInfo")) {
						SimpleJson.JsonObject entryInfo_jo = jo["entryInfo"] as SimpleJson.JsonObject;
						// The namespace prefix makes the name bind to the type rather than to the
						// field entryInfo declared in this class.
						this.entryInfo = NetWork.entryInfo.Parse(entryInfo_jo);
					}
				}
			}
			catch (KeyNotFoundException exp) {
				// Only "code" is read without a ContainsKey guard, so this branch fires mostly
				// when the status code is missing, or when a nested Parse throws the same
				// exception. In that case this.code keeps whatever value it held before the call.
				Logger.LogWarning("STC Parse KeyNotFoundException  " + exp.ToString());
			}
			catch (Exception exp) {
				// Catches the remaining failures, such as null lists from a wrong JSON type,
				// conversion errors and overflow. Parsing stops there but the method still returns
				// normally.
				Logger.LogWarning("STC Parse exception  " + exp.ToString());
			}
			return this.code;
		}
		
		public playerInfo Info {
			get {
				return this.info;
			}
		}
		
		public playerMeta Meta {
			get {
				return this.meta;
			}
		}
		
		/// <summary>
		/// Each list getter returns the instance's own list, not a copy, so a caller that edits it
		/// changes what every later caller of this instance sees.
		/// </summary>
		public List<playerPveStage> Pve_stage {
			get {
				return this.pve_stage;
			}
		}
		
		public List<playerPvpStage> Pvp_stage {
			get {
				return this.pvp_stage;
			}
		}
		
		public List<playerForm> Form {
			get {
				return this.form;
			}
		}
		
		public List<playerCard> Card {
			get {
				return this.card;
			}
		}
		
		public int GuildID {
			get {
				return this.guildID;
			}
		}
		
		public List<playerMail> Mail {
			get {
				return this.mail;
			}
		}
		
		public List<playerArmyCard> Army {
			get {
				return this.army;
			}
		}
		
		public List<pvpHistory> Pvp_history {
			get {
				return this.pvp_history;
			}
		}
		
		public List<playerRune> Rune {
			get {
				return this.rune;
			}
		}
		
		public playerPackage Player_pkg {
			get {
				return this.player_pkg;
			}
		}
		
		public playerSign Sign {
			get {
				return this.sign;
			}
		}
		
		public shopStatus Shop {
			get {
				return this.shop;
			}
		}
		
		public List<playerMission> Mission {
			get {
				return this.mission;
			}
		}
		
		public List<playerMission> Daily {
			get {
				return this.daily;
			}
		}
		
		/// <summary>
		/// Null when the key was absent, when the call came before Parse, or when the reply held a
		/// non-string value.
		/// </summary>
		public string ServerTime {
			get {
				return this.serverTime;
			}
		}
		
		public playerPvpCount PvpCount {
			get {
				return this.pvpCount;
			}
		}
		
		public arenaRank ArenaInfo {
			get {
				return this.arenaInfo;
			}
		}
		
		public List<mapReward> MapRewards {
			get {
				return this.mapRewards;
			}
		}
		
		public activityStage Activity_stage {
			get {
				return this.activity_stage;
			}
		}
		
		public List<int> Features {
			get {
				return this.features;
			}
		}
		
		public int IsActivityCodeClosed {
			get {
				return this.isActivityCodeClosed;
			}
		}
		
		public purchaseInfo Purchase {
			get {
				return this.purchase;
			}
		}
		
		public playerGlory Glory {
			get {
				return this.glory;
			}
		}
		
		public gameConfig GameConfig {
			get {
				return this.gameConfig;
			}
		}
		
		public List<actMission> Act_quest {
			get {
				return this.act_quest;
			}
		}
		
		public int MonthCardLeft {
			get {
				return this.monthCardLeft;
			}
		}
		
		public gachaInfo GachaInfo {
			get {
				return this.gachaInfo;
			}
		}
		
		public gachaBox GachaBox {
			get {
				return this.gachaBox;
			}
		}
		
		public List<cellMap> ShopRefreshPrice {
			get {
				return this.shopRefreshPrice;
			}
		}
		
		public int WeekCardLeft {
			get {
				return this.weekCardLeft;
			}
		}
		
		public List<int> RouletteList {
			get {
				return this.rouletteList;
			}
		}
		
		public List<validModules> ValidActivity {
			get {
				return this.validActivity;
			}
		}
		
		public dailyPurchase DailyPurchaseGift {
			get {
				return this.dailyPurchaseGift;
			}
		}
		
		public List<activityInfo> ActivitySettings {
			get {
				return this.activitySettings;
			}
		}
		
		public int Foundation {
			get {
				return this.foundation;
			}
		}
		
		public int ItemGiftID {
			get {
				return this.itemGiftID;
			}
		}
		
		public string PurchaseMessage {
			get {
				return this.purchaseMessage;
			}
		}
		
		public entryInfo EntryInfo {
			get {
				return this.entryInfo;
			}
		}
	}
}
