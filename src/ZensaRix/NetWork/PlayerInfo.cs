/*
 * Holds plain data records for player state: guild, profile, mail, resource meters, missions,
 * inventory, stage progress, arena counters, roulette counters and runes. Each class pairs public
 * fields with toJsonObject, which writes every field under a key of the same name, and a static
 * Parse that builds a fresh instance from a JsonObject. Parse reads keys in a fixed order inside
 * one try block, and any exception is logged as a warning rather than rethrown. A failed read
 * therefore leaves that field and every later one at its default, while earlier fields stay set.
 * Keys wrapped in ContainsKey may be absent; the others are expected.
 */
using System;
using SimpleJson;

using ZensaRix.Util;

namespace ZensaRix.NetWork
{
	/// <summary>
	/// Guild summary together with its member list, which Parse fills by handing each array entry
	/// to guildMember.Parse.
	/// </summary>
	public class playerGuild{
		public int guildID;
		public string name;
		public int icon;
		public string slogan;
		public int level;
		public int memberNum;
		public int maxMemberNum;
		public int guildPoint;
		public int maxGuildPoint;
		/// <summary>
		/// Created with the object so Parse can append straight into it; if the key is absent,
		/// toJsonObject writes an empty list rather than null.
		/// </summary>
		public System.Collections.Generic.List<guildMember> guildMembers= new System.Collections.Generic.List<guildMember>();
		public int minLevel;
		public playerGuild()
		{
		}


		/// <summary>
		/// Builds a new JsonObject with one entry per field, using the same key names Parse looks
		/// up.
		/// </summary>
		public JsonObject toJsonObject ()
		{
			JsonObject root = new JsonObject ();
			root.Add("guildID", guildID);
			root.Add("name", name);
			root.Add("icon", icon);
			root.Add("slogan", slogan);
			root.Add("level", level);
			root.Add("memberNum", memberNum);
			root.Add("maxMemberNum", maxMemberNum);
			root.Add("guildPoint", guildPoint);
			root.Add("maxGuildPoint", maxGuildPoint);
			// The typed list is added as-is; its elements are not converted to JsonObject here.
			root.Add("guildMembers", guildMembers);
			root.Add("minLevel", minLevel);
			return root;
		}

		/// <summary>
		/// Starts from a default instance and overwrites fields in declaration order. If the value
		/// under "level" cannot be converted to an int, level and every later field keep 0, and
		/// guildMembers stays empty.
		/// </summary>
		public static playerGuild Parse(JsonObject jo){

			playerGuild instance = new playerGuild ();
			try{
				// Convert.ToInt32 maps null to 0 and rounds doubles to the nearest even integer
				// (2.5 gives 2, 3.5 gives 4). A value above 2147483647 throws OverflowException,
				// which the catch below turns into a warning.
				instance.guildID = Convert.ToInt32 (jo ["guildID"]);
				// The as cast yields null instead of throwing when the stored value is not a
				// string, such as a number.
				instance.name = jo ["name"] as string;
				instance.icon = Convert.ToInt32 (jo ["icon"]);
				instance.slogan = jo ["slogan"] as string;
				instance.level = Convert.ToInt32 (jo ["level"]);
				instance.memberNum = Convert.ToInt32 (jo ["memberNum"]);
				instance.maxMemberNum = Convert.ToInt32 (jo ["maxMemberNum"]);
				instance.guildPoint = Convert.ToInt32 (jo ["guildPoint"]);
				instance.maxGuildPoint = Convert.ToInt32 (jo ["maxGuildPoint"]);
				// The member list is optional, and without the key it stays empty. If the value is
				// not a List<object>, the cast gives null and reading Count throws, which skips
				// minLevel as well.
				if(jo.ContainsKey("guildMembers")){
					System.Collections.Generic.List<object> guildMembers = jo ["guildMembers"] as System.Collections.Generic.List<object>;
					int i1 = 0;
					// The count is read once, and members are appended in array order. Each entry
					// is cast to JsonObject first, so a non-object entry reaches guildMember.Parse
					// as null.
					int l1 = guildMembers.Count;
					for (;i1 < l1; ++ i1){
						instance.guildMembers.Add(guildMember.Parse(guildMembers[i1] as JsonObject));
					}
				}

				// Read after the member loop, so any exception raised while parsing members leaves
				// this at 0.
				instance.minLevel = Convert.ToInt32 (jo ["minLevel"]);
			}
			catch(Exception exception ){
				
				// The exception is swallowed, so callers always receive an instance and cannot
				// tell from the return value whether every key was read.
				Logger.LogWarning("TOC Parse exception  " + exception.ToString());
			}
			return instance;
		}
	}

	/// <summary>
	/// Display record of three fields, all of which Parse treats as required.
	/// </summary>
	public class playerInfo{
		public string player_name;
		public string self_status;
		public int show_id;
		public playerInfo()
		{
		}


		public JsonObject toJsonObject ()
		{
			JsonObject root = new JsonObject ();
			root.Add("player_name", player_name);
			root.Add("self_status", self_status);
			root.Add("show_id", show_id);
			return root;
		}

		/// <summary>
		/// Strings are read first, so a failing show_id conversion still leaves both names set.
		/// </summary>
		public static playerInfo Parse(JsonObject jo){

			playerInfo instance = new playerInfo ();
			try{
				instance.player_name = jo ["player_name"] as string;
				instance.self_status = jo ["self_status"] as string;
				instance.show_id = Convert.ToInt32 (jo ["show_id"]);
			}
			catch(Exception exception ){
				
				Logger.LogWarning("TOC Parse exception  " + exception.ToString());
			}
			return instance;
		}
	}

	/// <summary>
	/// Mail entry with text fields, flags and four numbered id/num pairs, all read unconditionally
	/// by Parse.
	/// </summary>
	public class playerMail{
		public int type;
		public string title;
		public string sender;
		public string contents;
		public int isread;
		public int time;
		public int id1;
		public int num1;
		public int id2;
		public int num2;
		public int id3;
		public int num3;
		public int id4;
		public int num4;
		public int gets;
		public int id;
		public playerMail()
		{
		}


		/// <summary>
		/// Writes the sixteen keys in the same order Parse reads them.
		/// </summary>
		public JsonObject toJsonObject ()
		{
			JsonObject root = new JsonObject ();
			root.Add("type", type);
			root.Add("title", title);
			root.Add("sender", sender);
			root.Add("contents", contents);
			root.Add("isread", isread);
			root.Add("time", time);
			root.Add("id1", id1);
			root.Add("num1", num1);
			root.Add("id2", id2);
			root.Add("num2", num2);
			root.Add("id3", id3);
			root.Add("num3", num3);
			root.Add("id4", id4);
			root.Add("num4", num4);
			root.Add("gets", gets);
			root.Add("id", id);
			return root;
		}

		/// <summary>
		/// Because no key here is guarded, a failure at "type" leaves every field at 0 or null. A
		/// failure at "id3" keeps the fields up to num2 and drops the rest.
		/// </summary>
		public static playerMail Parse(JsonObject jo){

			playerMail instance = new playerMail ();
			try{
				instance.type = Convert.ToInt32 (jo ["type"]);
				instance.title = jo ["title"] as string;
				instance.sender = jo ["sender"] as string;
				instance.contents = jo ["contents"] as string;
				instance.isread = Convert.ToInt32 (jo ["isread"]);
				// Stored as int, so a value outside the int range fails here through
				// OverflowException and stops the remaining reads.
				instance.time = Convert.ToInt32 (jo ["time"]);
				instance.id1 = Convert.ToInt32 (jo ["id1"]);
				instance.num1 = Convert.ToInt32 (jo ["num1"]);
				instance.id2 = Convert.ToInt32 (jo ["id2"]);
				instance.num2 = Convert.ToInt32 (jo ["num2"]);
				instance.id3 = Convert.ToInt32 (jo ["id3"]);
				instance.num3 = Convert.ToInt32 (jo ["num3"]);
				instance.id4 = Convert.ToInt32 (jo ["id4"]);
				instance.num4 = Convert.ToInt32 (jo ["num4"]);
				instance.gets = Convert.ToInt32 (jo ["gets"]);
				instance.id = Convert.ToInt32 (jo ["id"]);
			}
			catch(Exception exception ){
				
				Logger.LogWarning("TOC Parse exception  " + exception.ToString());
			}
			return instance;
		}
	}

	/// <summary>
	/// Counters and meters for the player; Parse requires every key except arenaCoin and
	/// energyRecoveryTime.
	/// </summary>
	public class playerMeta{
		public int level;
		public int exp;
		public int energy;
		public int gold;
		public int diamond;
		public int stamina;
		public int staminaRecoveryTime;
		public int hero_exp;
		public int guide_id;
		public int vip;
		public int arenaCoin;
		public int gloryMoney;
		public int energyRecoveryTime;
		public playerMeta()
		{
		}


		public JsonObject toJsonObject ()
		{
			JsonObject root = new JsonObject ();
			root.Add("level", level);
			root.Add("exp", exp);
			root.Add("energy", energy);
			root.Add("gold", gold);
			root.Add("diamond", diamond);
			root.Add("stamina", stamina);
			root.Add("staminaRecoveryTime", staminaRecoveryTime);
			root.Add("hero_exp", hero_exp);
			root.Add("guide_id", guide_id);
			root.Add("vip", vip);
			root.Add("arenaCoin", arenaCoin);
			root.Add("gloryMoney", gloryMoney);
			root.Add("energyRecoveryTime", energyRecoveryTime);
			return root;
		}

		/// <summary>
		/// Required keys are read first, so a bad value in an early key such as "exp" also leaves
		/// the optional ones at 0.
		/// </summary>
		public static playerMeta Parse(JsonObject jo){

			playerMeta instance = new playerMeta ();
			try{
				instance.level = Convert.ToInt32 (jo ["level"]);
				instance.exp = Convert.ToInt32 (jo ["exp"]);
				instance.energy = Convert.ToInt32 (jo ["energy"]);
				instance.gold = Convert.ToInt32 (jo ["gold"]);
				instance.diamond = Convert.ToInt32 (jo ["diamond"]);
				instance.stamina = Convert.ToInt32 (jo ["stamina"]);
				instance.staminaRecoveryTime = Convert.ToInt32 (jo ["staminaRecoveryTime"]);
				instance.hero_exp = Convert.ToInt32 (jo ["hero_exp"]);
				instance.guide_id = Convert.ToInt32 (jo ["guide_id"]);
				instance.vip = Convert.ToInt32 (jo ["vip"]);
				// When the key is missing, arenaCoin keeps 0 and parsing continues with
				// gloryMoney, which is required.
				if(jo.ContainsKey("arenaCoin")){
					instance.arenaCoin = Convert.ToInt32 (jo ["arenaCoin"]);
				}
				instance.gloryMoney = Convert.ToInt32 (jo ["gloryMoney"]);
				// Last and optional, so its absence never affects the fields above.
				if(jo.ContainsKey("energyRecoveryTime")){
				instance.energyRecoveryTime = Convert.ToInt32 (jo ["energyRecoveryTime"]);
				}
			}
			catch(Exception exception ){
				
				Logger.LogWarning("TOC Parse exception  " + exception.ToString());
			}
			return instance;
		}
	}

	/// <summary>
	/// Two-field id/done pair, both required.
	/// </summary>
	public class playerMission{
		public int id;
		public int done;
		public playerMission()
		{
		}


		public JsonObject toJsonObject ()
		{
			JsonObject root = new JsonObject ();
			root.Add("id", id);
			root.Add("done", done);
			return root;
		}

		public static playerMission Parse(JsonObject jo){

			playerMission instance = new playerMission ();
			try{
				instance.id = Convert.ToInt32 (jo ["id"]);
				instance.done = Convert.ToInt32 (jo ["done"]);
			}
			catch(Exception exception ){
				
				Logger.LogWarning("TOC Parse exception  " + exception.ToString());
			}
			return instance;
		}
	}

	/// <summary>
	/// Inventory made of six lists, each created at construction, plus integer limits. Both
	/// equipment-typed lists parse through equipment.Parse, treasure_chips through chipInfo.Parse,
	/// and the rest through cellMap.Parse.
	/// </summary>
	public class playerPackage{
		public System.Collections.Generic.List<equipment> eqpts= new System.Collections.Generic.List<equipment>();
		public int eqpt_max;
		public System.Collections.Generic.List<cellMap> props= new System.Collections.Generic.List<cellMap>();
		public int prop_max;
		public System.Collections.Generic.List<cellMap> eqpt_chips= new System.Collections.Generic.List<cellMap>();
		public int eqpt_chip_max;
		public System.Collections.Generic.List<equipment> treasures= new System.Collections.Generic.List<equipment>();
		public int treasure_max;
		/// <summary>
		/// The only list parsed through chipInfo rather than cellMap or equipment.
		/// </summary>
		public System.Collections.Generic.List<chipInfo> treasure_chips= new System.Collections.Generic.List<chipInfo>();
		public int scroll_max;
		public System.Collections.Generic.List<cellMap> scrolls= new System.Collections.Generic.List<cellMap>();
		public int material_max;
		public System.Collections.Generic.List<cellMap> materials= new System.Collections.Generic.List<cellMap>();
		public playerPackage()
		{
		}


		/// <summary>
		/// The scroll limit is written before the scroll list, matching the order in which Parse
		/// reads them.
		/// </summary>
		public JsonObject toJsonObject ()
		{
			JsonObject root = new JsonObject ();
			root.Add("eqpts", eqpts);
			root.Add("eqpt_max", eqpt_max);
			root.Add("props", props);
			root.Add("prop_max", prop_max);
			root.Add("eqpt_chips", eqpt_chips);
			root.Add("eqpt_chip_max", eqpt_chip_max);
			root.Add("treasures", treasures);
			root.Add("treasure_max", treasure_max);
			root.Add("treasure_chips", treasure_chips);
			root.Add("scroll_max", scroll_max);
			root.Add("scrolls", scrolls);
			root.Add("material_max", material_max);
			root.Add("materials", materials);
			return root;
		}

		/// <summary>
		/// Only eqpt_max and prop_max are read without a ContainsKey guard. Every list is optional
		/// and stays empty when its key is missing, and list entries are appended in array order.
		/// </summary>
		public static playerPackage Parse(JsonObject jo){

			playerPackage instance = new playerPackage ();
			try{
				if(jo.ContainsKey("eqpts")){
					// A value that is not a List<object> casts to null, and reading Count throws,
					// leaving eqpt_max and everything after it at defaults.
					System.Collections.Generic.List<object> eqpts = jo ["eqpts"] as System.Collections.Generic.List<object>;
					int i1 = 0;
					int l1 = eqpts.Count;
					for (;i1 < l1; ++ i1){
						instance.eqpts.Add(equipment.Parse(eqpts[i1] as JsonObject));
					}
				}
				// Required key read between two optional lists. If it fails, props and all later
				// lists stay empty even when present in the input.
				instance.eqpt_max = Convert.ToInt32 (jo ["eqpt_max"]);
				if(jo.ContainsKey("props")){
					System.Collections.Generic.List<object> props = jo ["props"] as System.Collections.Generic.List<object>;
					int i2 = 0;
					int l2 = props.Count;
					for (;i2 < l2; ++ i2){
						instance.props.Add(cellMap.Parse(props[i2] as JsonObject));
					}
				}
				// Last unguarded read; from here on a missing key only skips that field.
				instance.prop_max = Convert.ToInt32 (jo ["prop_max"]);
				if(jo.ContainsKey("eqpt_chips")){
					System.Collections.Generic.List<object> eqpt_chips = jo ["eqpt_chips"] as System.Collections.Generic.List<object>;
					int i3 = 0;
					int l3 = eqpt_chips.Count;
					for (;i3 < l3; ++ i3){
						instance.eqpt_chips.Add(cellMap.Parse(eqpt_chips[i3] as JsonObject));
					}
				}
				// Optional limit; when absent it keeps 0 while the list before it may still hold
				// entries.
				if(jo.ContainsKey("eqpt_chip_max")){
					instance.eqpt_chip_max = Convert.ToInt32 (jo ["eqpt_chip_max"]);
				}
				if(jo.ContainsKey("treasures")){
					System.Collections.Generic.List<object> treasures = jo ["treasures"] as System.Collections.Generic.List<object>;
					int i4 = 0;
					int l4 = treasures.Count;
					for (;i4 < l4; ++ i4){
						instance.treasures.Add(equipment.Parse(treasures[i4] as JsonObject));
					}
				}
				if(jo.ContainsKey("treasure_max")){
					instance.treasure_max = Convert.ToInt32 (jo ["treasure_max"]);
				}
				// Entries go to chipInfo.Parse, so this list has its own element shape.
				if(jo.ContainsKey("treasure_chips")){
					System.Collections.Generic.List<object> treasure_chips = jo ["treasure_chips"] as System.Collections.Generic.List<object>;
					int i5 = 0;
					int l5 = treasure_chips.Count;
					for (;i5 < l5; ++ i5){
						instance.treasure_chips.Add(chipInfo.Parse(treasure_chips[i5] as JsonObject));
					}
				}
				if(jo.ContainsKey("scroll_max")){
					instance.scroll_max = Convert.ToInt32 (jo ["scroll_max"]);
				}
				if(jo.ContainsKey("scrolls")){
					System.Collections.Generic.List<object> scrolls = jo ["scrolls"] as System.Collections.Generic.List<object>;
					int i6 = 0;
					int l6 = scrolls.Count;
					for (;i6 < l6; ++ i6){
						instance.scrolls.Add(cellMap.Parse(scrolls[i6] as JsonObject));
					}
				}
				if(jo.ContainsKey("material_max")){
					instance.material_max = Convert.ToInt32 (jo ["material_max"]);
				}
				// Last block, so a failure inside this loop loses only the materials not yet
				// appended.
				if(jo.ContainsKey("materials")){
					System.Collections.Generic.List<object> materials = jo ["materials"] as System.Collections.Generic.List<object>;
					int i7 = 0;
					int l7 = materials.Count;
					for (;i7 < l7; ++ i7){
						instance.materials.Add(cellMap.Parse(materials[i7] as JsonObject));
					}
				}
			}
			catch(Exception exception ){
				
				Logger.LogWarning("TOC Parse exception  " + exception.ToString());
			}
			return instance;
		}
	}

	/// <summary>
	/// Stage progress record in which id, map_id, stars and times are required and the last three
	/// fields are optional.
	/// </summary>
	public class playerPveStage{
		public int id;
		public int map_id;
		public int stars;
		public int times;
		public int end2;
		public int reset;
		public int resetCost;
		public playerPveStage()
		{
		}


		public JsonObject toJsonObject ()
		{
			JsonObject root = new JsonObject ();
			root.Add("id", id);
			root.Add("map_id", map_id);
			root.Add("stars", stars);
			root.Add("times", times);
			root.Add("end2", end2);
			root.Add("reset", reset);
			root.Add("resetCost", resetCost);
			return root;
		}

		public static playerPveStage Parse(JsonObject jo){

			playerPveStage instance = new playerPveStage ();
			try{
				instance.id = Convert.ToInt32 (jo ["id"]);
				instance.map_id = Convert.ToInt32 (jo ["map_id"]);
				instance.stars = Convert.ToInt32 (jo ["stars"]);
				instance.times = Convert.ToInt32 (jo ["times"]);
				// The three optional keys are checked one by one, so any subset may be present. A
				// missing one keeps 0.
				if(jo.ContainsKey("end2")){
					instance.end2 = Convert.ToInt32 (jo ["end2"]);
				}
				if(jo.ContainsKey("reset")){
					instance.reset = Convert.ToInt32 (jo ["reset"]);
				}
				if(jo.ContainsKey("resetCost")){
					instance.resetCost = Convert.ToInt32 (jo ["resetCost"]);
				}
			}
			catch(Exception exception ){
				
				Logger.LogWarning("TOC Parse exception  " + exception.ToString());
			}
			return instance;
		}
	}

	/// <summary>
	/// Counter record in which only count is required; the buy and timer fields default to 0 when
	/// absent.
	/// </summary>
	public class playerPvpCount{
		public int count;
		public int countSeconds;
		public int buyTimesCost;
		public int buyTimes;
		public int totalBuyTimes;
		public playerPvpCount()
		{
		}


		public JsonObject toJsonObject ()
		{
			JsonObject root = new JsonObject ();
			root.Add("count", count);
			root.Add("countSeconds", countSeconds);
			root.Add("buyTimesCost", buyTimesCost);
			root.Add("buyTimes", buyTimes);
			root.Add("totalBuyTimes", totalBuyTimes);
			return root;
		}

		public static playerPvpCount Parse(JsonObject jo){

			playerPvpCount instance = new playerPvpCount ();
			try{
				// Read first and unguarded, so a bad count value leaves every other field at 0
				// even when present.
				instance.count = Convert.ToInt32 (jo ["count"]);
				if(jo.ContainsKey("countSeconds")){
					instance.countSeconds = Convert.ToInt32 (jo ["countSeconds"]);
				}
				if(jo.ContainsKey("buyTimesCost")){
					instance.buyTimesCost = Convert.ToInt32 (jo ["buyTimesCost"]);
				}
				if(jo.ContainsKey("buyTimes")){
					instance.buyTimes = Convert.ToInt32 (jo ["buyTimes"]);
				}
				if(jo.ContainsKey("totalBuyTimes")){
					instance.totalBuyTimes = Convert.ToInt32 (jo ["totalBuyTimes"]);
				}
			}
			catch(Exception exception ){
				
				Logger.LogWarning("TOC Parse exception  " + exception.ToString());
			}
			return instance;
		}
	}

	/// <summary>
	/// Opponent stage record in which every key is optional. An empty JsonObject produces an
	/// all-default instance without logging a warning.
	/// </summary>
	public class playerPvpStage{
		public int id;
		public int map_id;
		public int status;
		public int level;
		public string player_id;
		public string s_player_name;
		public int outcome;
		public int player_role_id;
		public int player_force;
		public int refill_duration;
		public int revolt;
		public int revolt_time;
		public int protect_time;
		public int refresh_times;
		public playerPvpStage()
		{
		}


		public JsonObject toJsonObject ()
		{
			JsonObject root = new JsonObject ();
			root.Add("id", id);
			root.Add("map_id", map_id);
			root.Add("status", status);
			root.Add("level", level);
			root.Add("player_id", player_id);
			root.Add("s_player_name", s_player_name);
			root.Add("outcome", outcome);
			root.Add("player_role_id", player_role_id);
			root.Add("player_force", player_force);
			root.Add("refill_duration", refill_duration);
			root.Add("revolt", revolt);
			root.Add("revolt_time", revolt_time);
			root.Add("protect_time", protect_time);
			root.Add("refresh_times", refresh_times);
			return root;
		}

		public static playerPvpStage Parse(JsonObject jo){

			// Each key is checked before its read, so an exception here can only come from a value
			// that fails conversion. The reads after that key are then skipped.
			playerPvpStage instance = new playerPvpStage ();
			try{
				if(jo.ContainsKey("id")){
					instance.id = Convert.ToInt32 (jo ["id"]);
				}
				if(jo.ContainsKey("map_id")){
					instance.map_id = Convert.ToInt32 (jo ["map_id"]);
				}
				if(jo.ContainsKey("status")){
					instance.status = Convert.ToInt32 (jo ["status"]);
				}
				if(jo.ContainsKey("level")){
					instance.level = Convert.ToInt32 (jo ["level"]);
				}
				if(jo.ContainsKey("player_id")){
					// Player identifiers are kept as strings. A numeric JSON value here becomes
					// null through the as cast rather than throwing.
					instance.player_id = jo ["player_id"] as string;
				}
				if(jo.ContainsKey("s_player_name")){
					instance.s_player_name = jo ["s_player_name"] as string;
				}
				if(jo.ContainsKey("outcome")){
					instance.outcome = Convert.ToInt32 (jo ["outcome"]);
				}
				if(jo.ContainsKey("player_role_id")){
					instance.player_role_id = Convert.ToInt32 (jo ["player_role_id"]);
				}
				if(jo.ContainsKey("player_force")){
					instance.player_force = Convert.ToInt32 (jo ["player_force"]);
				}
				if(jo.ContainsKey("refill_duration")){
					instance.refill_duration = Convert.ToInt32 (jo ["refill_duration"]);
				}
				if(jo.ContainsKey("revolt")){
					instance.revolt = Convert.ToInt32 (jo ["revolt"]);
				}
				if(jo.ContainsKey("revolt_time")){
					instance.revolt_time = Convert.ToInt32 (jo ["revolt_time"]);
				}
				if(jo.ContainsKey("protect_time")){
					instance.protect_time = Convert.ToInt32 (jo ["protect_time"]);
				}
				if(jo.ContainsKey("refresh_times")){
					instance.refresh_times = Convert.ToInt32 (jo ["refresh_times"]);
				}
			}
			catch(Exception exception ){
				
				Logger.LogWarning("TOC Parse exception  " + exception.ToString());
			}
			return instance;
		}
	}

	/// <summary>
	/// Roulette counters in which only total_refresh_cnt is optional. Because it sits between
	/// required keys, its absence does not stop the reads that follow.
	/// </summary>
	public class playerRouletteInfo{
		public int rid;
		public int total_cnt;
		public int today_cnt;
		public int today_pur_cnt;
		public int today_free_cnt;
		public int total_refresh_cnt;
		public int today_refresh_cnt;
		public int today_pur_refresh_cnt;
		public int today_free_refresh_cnt;
		public playerRouletteInfo()
		{
		}


		public JsonObject toJsonObject ()
		{
			JsonObject root = new JsonObject ();
			root.Add("rid", rid);
			root.Add("total_cnt", total_cnt);
			root.Add("today_cnt", today_cnt);
			root.Add("today_pur_cnt", today_pur_cnt);
			root.Add("today_free_cnt", today_free_cnt);
			root.Add("total_refresh_cnt", total_refresh_cnt);
			root.Add("today_refresh_cnt", today_refresh_cnt);
			root.Add("today_pur_refresh_cnt", today_pur_refresh_cnt);
			root.Add("today_free_refresh_cnt", today_free_refresh_cnt);
			return root;
		}

		public static playerRouletteInfo Parse(JsonObject jo){

			playerRouletteInfo instance = new playerRouletteInfo ();
			try{
				// The five leading keys are required, so a failure in one of them also leaves the
				// refresh counters at 0.
				instance.rid = Convert.ToInt32 (jo ["rid"]);
				instance.total_cnt = Convert.ToInt32 (jo ["total_cnt"]);
				instance.today_cnt = Convert.ToInt32 (jo ["today_cnt"]);
				instance.today_pur_cnt = Convert.ToInt32 (jo ["today_pur_cnt"]);
				instance.today_free_cnt = Convert.ToInt32 (jo ["today_free_cnt"]);
				if(jo.ContainsKey("total_refresh_cnt")){
					instance.total_refresh_cnt = Convert.ToInt32 (jo ["total_refresh_cnt"]);
				}
				// Required again after the optional key, so a missing "today_refresh_cnt" ends the
				// parse with the last two fields at 0.
				instance.today_refresh_cnt = Convert.ToInt32 (jo ["today_refresh_cnt"]);
				instance.today_pur_refresh_cnt = Convert.ToInt32 (jo ["today_pur_refresh_cnt"]);
				instance.today_free_refresh_cnt = Convert.ToInt32 (jo ["today_free_refresh_cnt"]);
			}
			catch(Exception exception ){
				
				Logger.LogWarning("TOC Parse exception  " + exception.ToString());
			}
			return instance;
		}
	}

	/// <summary>
	/// Id/count pair in which both keys are required; a failure reading id also leaves num at 0.
	/// </summary>
	public class playerRune{
		public int id;
		public int num;
		public playerRune()
		{
		}


		public JsonObject toJsonObject ()
		{
			JsonObject root = new JsonObject ();
			root.Add("id", id);
			root.Add("num", num);
			return root;
		}

		public static playerRune Parse(JsonObject jo){

			playerRune instance = new playerRune ();
			try{
				instance.id = Convert.ToInt32 (jo ["id"]);
				instance.num = Convert.ToInt32 (jo ["num"]);
			}
			catch(Exception exception ){
				
				Logger.LogWarning("TOC Parse exception  " + exception.ToString());
			}
			return instance;
		}
	}
}
