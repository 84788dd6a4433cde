/*
 * Plain data records for server messages. Each class has public fields, a toJsonObject that writes
 * every field under its own name, and a static Parse that fills a new instance from a SimpleJson
 * JsonObject. Parse reads some keys unconditionally and others only when ContainsKey finds them;
 * lists and nested records are built by calling the element type's Parse. Any exception inside
 * Parse is caught and logged as a warning, and the partly filled instance is still returned, so
 * Parse never returns null. toJsonObject stores nested records and lists as the objects
 * themselves, not in their JSON form.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ZensaRix.Event;
using ZensaRix.Db;
using ZensaRix.Util;
using SimpleJson;

namespace ZensaRix.NetWork {
	/**
	 * 战斗－战斗任务
	 */
	public class actMission{
		
		/**
		 * 历练任务id
		 */
		public int id;
		
		/**
		 * 达成次数
		 */
		public int done;
		
		/**
		 * 领取状态 0：未领取   1：已经领取
		 */
		public int sts;
		
		/**
		 * 可领取的奖励倍数
		 */
		public int times;
		
		public actMission(){
			
		}
		
		/// <summary>
		/// Writes all four fields, including times, even when the source message had no times key
		/// and times stayed 0.
		/// </summary>
		public JsonObject toJsonObject(){
			JsonObject jo = new JsonObject();
			jo.Add( "id", id );
			jo.Add( "done", done );
			jo.Add( "sts", sts );
			jo.Add( "times", times );
			return jo;
		}

		/// <summary>
		/// id, done and sts are read without a ContainsKey check, so a message missing one of them
		/// fails inside the try. Fields assigned before the failure keep their values and the later
		/// ones stay 0. For example, a message holding only id 5 yields id 5, done 0, sts 0 and
		/// times 0, plus a logged warning.
		/// </summary>
		public static actMission Parse(SimpleJson.JsonObject jo)
		{
			var ret = new actMission();
			try
			{
				
		// If the value arrives as a fractional number such as 2.5, Convert.ToInt32 rounds half to
		// even and gives 2.
		ret.id = Convert.ToInt32(jo["id"]);
		
		ret.done = Convert.ToInt32(jo["done"]);
		
		ret.sts = Convert.ToInt32(jo["sts"]);
		
			// times is optional; when it is absent, it keeps the default 0.
			if(jo.ContainsKey("times")){
				ret.times = Convert.ToInt32(jo["times"]);
			}
			}
			catch(Exception e)
			{
				Logger.LogWarning("TOC Parse exception  " + e.ToString());
			}
			return ret;
		}
	}

	/// <summary>
	/// Four award slots, each an integer awardID paired with an integer count, num.
	/// </summary>
	public class activationAward{
		
		public int awardID1;
		
		public int num1;
		
		public int awardID2;
		
		public int num2;
		
		public int awardID3;
		
		public int num3;
		
		public int awardID4;
		
		public int num4;
		
		public activationAward(){
			
		}
		
		public JsonObject toJsonObject(){
			JsonObject jo = new JsonObject();
			jo.Add( "awardID1", awardID1 );
			jo.Add( "num1", num1 );
			jo.Add( "awardID2", awardID2 );
			jo.Add( "num2", num2 );
			jo.Add( "awardID3", awardID3 );
			jo.Add( "num3", num3 );
			jo.Add( "awardID4", awardID4 );
			jo.Add( "num4", num4 );
			return jo;
		}

		/// <summary>
		/// Every key is optional. A missing key leaves its field at 0, so a message with none of
		/// these keys yields a record of zeros and logs nothing.
		/// </summary>
		public static activationAward Parse(SimpleJson.JsonObject jo)
		{
			var ret = new activationAward();
			try
			{
				
			if(jo.ContainsKey("awardID1")){
				// Convert.ToInt32 throws for a value outside the int range, such as 3000000000.
				// That stops the remaining reads, so the later slots stay 0.
				ret.awardID1 = Convert.ToInt32(jo["awardID1"]);
			}
			if(jo.ContainsKey("num1")){
				ret.num1 = Convert.ToInt32(jo["num1"]);
			}
			if(jo.ContainsKey("awardID2")){
				ret.awardID2 = Convert.ToInt32(jo["awardID2"]);
			}
			if(jo.ContainsKey("num2")){
				ret.num2 = Convert.ToInt32(jo["num2"]);
			}
			if(jo.ContainsKey("awardID3")){
				ret.awardID3 = Convert.ToInt32(jo["awardID3"]);
			}
			if(jo.ContainsKey("num3")){
				ret.num3 = Convert.ToInt32(jo["num3"]);
			}
			if(jo.ContainsKey("awardID4")){
				ret.awardID4 = Convert.ToInt32(jo["awardID4"]);
			}
			if(jo.ContainsKey("num4")){
				ret.num4 = Convert.ToInt32(jo["num4"]);
			}
			}
			catch(Exception e)
			{
				Logger.LogWarning("TOC Parse exception  " + e.ToString());
			}
			return ret;
		}
	}

	/**
	 * 玩家活动－单条信息
	 */
	public class activityDone{
		
		/**
		 * 活动id
		 */
		public int id;
		
		/**
		 * 目标
		 */
		public int goal;
		
		/**
		 * 奖励
		 */
		public List<cellMap> rewards = new List<cellMap>();
		
		/**
		 * 消耗
		 */
		public List<cellMap> cost = new List<cellMap>();
		
		public activityDone(){
			
		}
		
		public JsonObject toJsonObject(){
			JsonObject jo = new JsonObject();
			jo.Add( "id", id );
			jo.Add( "goal", goal );
			// The lists are added as the List<cellMap> objects themselves; no element is converted
			// through a toJsonObject.
			jo.Add( "rewards", rewards );
			jo.Add( "cost", cost );
			return jo;
		}

		/// <summary>
		/// id and goal are required lookups. rewards and cost are optional and append to the lists
		/// created by the field initializers, so a missing key leaves an empty list, never null.
		/// </summary>
		public static activityDone Parse(SimpleJson.JsonObject jo)
		{
			var ret = new activityDone();
			try
			{
				
		ret.id = Convert.ToInt32(jo["id"]);
		
		ret.goal = Convert.ToInt32(jo["goal"]);
		
			if(jo.ContainsKey("rewards")){
				// If rewards holds something other than a JSON array, the as cast gives null and
				// the foreach throws. The catch logs this, and cost is then never read.
				List<object> objs1 = jo["rewards"] as List<object>;
				foreach(var o1 in objs1){
					// Each element is cast to JsonObject and handed to cellMap.Parse; an element
					// that is not an object reaches it as null.
					ret.rewards.Add(cellMap.Parse(o1 as JsonObject));
				}
			}
			if(jo.ContainsKey("cost")){
				List<object> objs2 = jo["cost"] as List<object>;
				foreach(var o2 in objs2){
					ret.cost.Add(cellMap.Parse(o2 as JsonObject));
				}
			}
			}
			catch(Exception e)
			{
				Logger.LogWarning("TOC Parse exception  " + e.ToString());
			}
			return ret;
		}
	}

	/**
	 * 玩家活动－单条活动
	 */
	public class activityInfo{
		
		/**
		 * 活动类型
		 */
		public int type;
		
		/**
		 * 开始日期
		 */
		public string dateBegin;
		
		/**
		 * 结束日期
		 */
		public string dateEnd;
		
		/**
		 * 总活动列表
		 */
		public List<activityDone> dones = new List<activityDone>();
		
		/**
		 * 参与消耗
		 */
		public List<cellMap> joinCost = new List<cellMap>();
		
		public activityInfo(){
			
		}
		
		public JsonObject toJsonObject(){
			JsonObject jo = new JsonObject();
			jo.Add( "type", type );
			jo.Add( "dateBegin", dateBegin );
			jo.Add( "dateEnd", dateEnd );
			jo.Add( "dones", dones );
			jo.Add( "joinCost", joinCost );
			return jo;
		}

		public static activityInfo Parse(SimpleJson.JsonObject jo)
		{
			var ret = new activityInfo();
			try
			{
				
		// type is the only required key here. dateBegin and dateEnd are kept as raw strings, and
		// either becomes null if its value is not a string.
		ret.type = Convert.ToInt32(jo["type"]);
		
			if(jo.ContainsKey("dateBegin")){
				ret.dateBegin = jo["dateBegin"] as string;
			}
			if(jo.ContainsKey("dateEnd")){
				ret.dateEnd = jo["dateEnd"] as string;
			}
			// Each dones element is parsed by activityDone.Parse, which catches its own
			// exceptions. A bad element therefore still adds a partly filled entry, and the loop
			// goes on to the next.
			if(jo.ContainsKey("dones")){
				List<object> objs1 = jo["dones"] as List<object>;
				foreach(var o1 in objs1){
					ret.dones.Add(activityDone.Parse(o1 as JsonObject));
				}
			}
			if(jo.ContainsKey("joinCost")){
				List<object> objs2 = jo["joinCost"] as List<object>;
				foreach(var o2 in objs2){
					ret.joinCost.Add(cellMap.Parse(o2 as JsonObject));
				}
			}
			}
			catch(Exception e)
			{
				Logger.LogWarning("TOC Parse exception  " + e.ToString());
			}
			return ret;
		}
	}

	/**
	 * 活动关卡－剩余关卡信息
	 */
	public class activityStage{
		
		/**
		 * 剩余活动关卡
		 */
		public List<cellMap> activity_stage = new List<cellMap>();
		
		/**
		 * 已经挑战活动关卡
		 */
		public List<cellMap> activityCnt = new List<cellMap>();
		
		public activityStage(){
			
		}
		
		public JsonObject toJsonObject(){
			JsonObject jo = new JsonObject();
			jo.Add( "activity_stage", activity_stage );
			jo.Add( "activityCnt", activityCnt );
			return jo;
		}

		/// <summary>
		/// Both lists are optional, and a list stays empty when its key is absent. Both loops share
		/// one try, so a failure while reading activity_stage skips activityCnt entirely.
		/// </summary>
		public static activityStage Parse(SimpleJson.JsonObject jo)
		{
			var ret = new activityStage();
			try
			{
				
			if(jo.ContainsKey("activity_stage")){
				List<object> objs1 = jo["activity_stage"] as List<object>;
				foreach(var o1 in objs1){
					ret.activity_stage.Add(cellMap.Parse(o1 as JsonObject));
				}
			}
			if(jo.ContainsKey("activityCnt")){
				List<object> objs2 = jo["activityCnt"] as List<object>;
				foreach(var o2 in objs2){
					ret.activityCnt.Add(cellMap.Parse(o2 as JsonObject));
				}
			}
			}
			catch(Exception e)
			{
				Logger.LogWarning("TOC Parse exception  " + e.ToString());
			}
			return ret;
		}
	}

	public class arenaHistory{
		
		public string targetID;
		
		public int type;
		
		public int result;
		
		public int endTime;
		
		public int rankChange;
		
		public string targetName;
		
		public string showCardID;
		
		public arenaHistory(){
			
		}
		
		public JsonObject toJsonObject(){
			JsonObject jo = new JsonObject();
			jo.Add( "targetID", targetID );
			jo.Add( "type", type );
			jo.Add( "result", result );
			jo.Add( "endTime", endTime );
			jo.Add( "rankChange", rankChange );
			jo.Add( "targetName", targetName );
			jo.Add( "showCardID", showCardID );
			return jo;
		}

		/// <summary>
		/// Every key is optional. A string field that is absent or holds another JSON type stays
		/// null, and an integer field stays 0. For example, a numeric targetID such as 42 fails the
		/// as string cast and leaves targetID null without any warning.
		/// </summary>
		public static arenaHistory Parse(SimpleJson.JsonObject jo)
		{
			var ret = new arenaHistory();
			try
			{
				
			if(jo.ContainsKey("targetID")){
				ret.targetID = jo["targetID"] as string;
			}
			if(jo.ContainsKey("type")){
				ret.type = Convert.ToInt32(jo["type"]);
			}
			if(jo.ContainsKey("result")){
				ret.result = Convert.ToInt32(jo["result"]);
			}
			if(jo.ContainsKey("endTime")){
				// endTime is held as an int. A number beyond the int range throws
				// OverflowException and leaves rankChange, targetName and showCardID unset.
				ret.endTime = Convert.ToInt32(jo["endTime"]);
			}
			if(jo.ContainsKey("rankChange")){
				ret.rankChange = Convert.ToInt32(jo["rankChange"]);
			}
			if(jo.ContainsKey("targetName")){
				ret.targetName = jo["targetName"] as string;
			}
			if(jo.ContainsKey("showCardID")){
				ret.showCardID = jo["showCardID"] as string;
			}
			}
			catch(Exception e)
			{
				Logger.LogWarning("TOC Parse exception  " + e.ToString());
			}
			return ret;
		}
	}

	/**
	 * 血战－排行信息
	 */
	public class arenaRank{
		
		/**
		 * 当前玩家
		 */
		public string player_id;
		
		/**
		 * 当前排名
		 */
		public int rank;
		
		/**
		 * 已经使用次数
		 */
		public int usedTimes;
		
		/**
		 * 每日增加次数
		 */
		public int addTimes;
		
		/**
		 * 竞技总次数(已完成+可挑战)
		 */
		public int totalTimes;
		
		/**
		 * 下次挑战时间
		 */
		public int nextFightTime;
		
		/**
		 * 荣誉
		 */
		public int mr;
		
		/**
		 * 玩家当前奖励信息
		 */
		public arenaRankAward rankAward;
		
		/**
		 * 已经购买次数
		 */
		public int buy_cnt;
		
		/**
		 * 最大购买次数
		 */
		public int buyTotalTimes;
		
		/**
		 * 购买次数需要钻石价格
		 */
		public int buyCost;
		
		public arenaRank(){
			
		}
		
		public JsonObject toJsonObject(){
			JsonObject jo = new JsonObject();
			jo.Add( "player_id", player_id );
			jo.Add( "rank", rank );
			jo.Add( "usedTimes", usedTimes );
			jo.Add( "addTimes", addTimes );
			jo.Add( "totalTimes", totalTimes );
			jo.Add( "nextFightTime", nextFightTime );
			jo.Add( "mr", mr );
			// rankAward is stored as the arenaRankAward instance itself, or as null when the
			// parsed message lacked it.
			jo.Add( "rankAward", rankAward );
			jo.Add( "buy_cnt", buy_cnt );
			jo.Add( "buyTotalTimes", buyTotalTimes );
			jo.Add( "buyCost", buyCost );
			return jo;
		}

		/// <summary>
		/// All keys are optional. When a key is missing, rank and the count fields default to 0,
		/// and player_id and rankAward to null.
		/// </summary>
		public static arenaRank Parse(SimpleJson.JsonObject jo)
		{
			var ret = new arenaRank();
			try
			{
				
			if(jo.ContainsKey("player_id")){
				ret.player_id = jo["player_id"] as string;
			}
			if(jo.ContainsKey("rank")){
				ret.rank = Convert.ToInt32(jo["rank"]);
			}
			if(jo.ContainsKey("usedTimes")){
				ret.usedTimes = Convert.ToInt32(jo["usedTimes"]);
			}
			if(jo.ContainsKey("addTimes")){
				ret.addTimes = Convert.ToInt32(jo["addTimes"]);
			}
			if(jo.ContainsKey("totalTimes")){
				ret.totalTimes = Convert.ToInt32(jo["totalTimes"]);
			}
			if(jo.ContainsKey("nextFightTime")){
				ret.nextFightTime = Convert.ToInt32(jo["nextFightTime"]);
			}
			if(jo.ContainsKey("mr")){
				ret.mr = Convert.ToInt32(jo["mr"]);
			}
			if(jo.ContainsKey("rankAward")){
				// A rankAward that is not a JSON object becomes null here, and
				// arenaRankAward.Parse receives null. Its own catch logs the failure and returns
				// an empty award rather than null.
				SimpleJson.JsonObject jo1 = jo["rankAward"] as SimpleJson.JsonObject;
				ret.rankAward = arenaRankAward.Parse(jo1);
			}
			if(jo.ContainsKey("buy_cnt")){
				ret.buy_cnt = Convert.ToInt32(jo["buy_cnt"]);
			}
			if(jo.ContainsKey("buyTotalTimes")){
				ret.buyTotalTimes = Convert.ToInt32(jo["buyTotalTimes"]);
			}
			if(jo.ContainsKey("buyCost")){
				ret.buyCost = Convert.ToInt32(jo["buyCost"]);
			}
			}
			catch(Exception e)
			{
				Logger.LogWarning("TOC Parse exception  " + e.ToString());
			}
			return ret;
		}
	}

	/**
	 * 竞技场－单个排名奖励
	 */
	public class arenaRankAward{
		
		/**
		 * 排名上限(超过上限进入下一等级)
		 */
		public int limitRank;
		
		/**
		 * 排名上限(最大名次奖励)
		 */
		public int capsRank;
		
		/// <summary>
		/// Unlike in activationAward, the award ids here are strings and the counts are named
		/// awardNum.
		/// </summary>
		public string awardID1;
		
		public int awardNum1;
		
		public string awardID2;
		
		public int awardNum2;
		
		public string awardID3;
		
		public int awardNum3;
		
		public string awardID4;
		
		public int awardNum4;
		
		public arenaRankAward(){
			
		}
		
		public JsonObject toJsonObject(){
			JsonObject jo = new JsonObject();
			jo.Add( "limitRank", limitRank );
			jo.Add( "capsRank", capsRank );
			jo.Add( "awardID1", awardID1 );
			jo.Add( "awardNum1", awardNum1 );
			jo.Add( "awardID2", awardID2 );
			jo.Add( "awardNum2", awardNum2 );
			jo.Add( "awardID3", awardID3 );
			jo.Add( "awardNum3", awardNum3 );
			jo.Add( "awardID4", awardID4 );
			jo.Add( "awardNum4", awardNum4 );
			return jo;
		}

		/// <summary>
		/// All ten keys are optional, read in pairs of awardID then awardNum, and reading stops at
		/// the first conversion that fails. For example, a non-numeric awardNum2 such as "x" throws
		/// FormatException and leaves awardNum2, awardID3, awardNum3, awardID4 and awardNum4 at
		/// their defaults.
		/// </summary>
		public static arenaRankAward Parse(SimpleJson.JsonObject jo)
		{
			var ret = new arenaRankAward();
			try
			{
				
			if(jo.ContainsKey("limitRank")){
				ret.limitRank = Convert.ToInt32(jo["limitRank"]);
			}
			if(jo.ContainsKey("capsRank")){
				ret.capsRank = Convert.ToInt32(jo["capsRank"]);
			}
			if(jo.ContainsKey("awardID1")){
				ret.awardID1 = jo["awardID1"] as string;
			}
			if(jo.ContainsKey("awardNum1")){
				ret.awardNum1 = Convert.ToInt32(jo["awardNum1"]);
			}
			if(jo.ContainsKey("awardID2")){
				ret.awardID2 = jo["awardID2"] as string;
			}
			if(jo.ContainsKey("awardNum2")){
				ret.awardNum2 = Convert.ToInt32(jo["awardNum2"]);
			}
			if(jo.ContainsKey("awardID3")){
				ret.awardID3 = jo["awardID3"] as string;
			}
			if(jo.ContainsKey("awardNum3")){
				ret.awardNum3 = Convert.ToInt32(jo["awardNum3"]);
			}
			if(jo.ContainsKey("awardID4")){
				ret.awardID4 = jo["awardID4"] as string;
			}
			if(jo.ContainsKey("awardNum4")){
				ret.awardNum4 = Convert.ToInt32(jo["awardNum4"]);
			}
			}
			catch(Exception e)
			{
				Logger.LogWarning("TOC Parse exception  " + e.ToString());
			}
			return ret;
		}
	}

	public class bossDamage{
		
		/**
		 * 玩家ID
		 */
		public string player_id;
		
		/**
		 * 玩家名字
		 */
		public string playerName;
		
		/**
		 * 伤害值
		 */
		public int damage;
		
		public bossDamage(){
			
		}
		
		public JsonObject toJsonObject(){
			JsonObject jo = new JsonObject();
			jo.Add( "player_id", player_id );
			jo.Add( "playerName", playerName );
			jo.Add( "damage", damage );
			return jo;
		}

		/// <summary>
		/// All three keys are required lookups. player_id and playerName become null for values
		/// that are not strings, while damage goes through Convert.ToInt32. A missing damage key
		/// therefore logs a warning only after both strings are already set.
		/// </summary>
		public static bossDamage Parse(SimpleJson.JsonObject jo)
		{
			var ret = new bossDamage();
			try
			{
				
		ret.player_id = jo["player_id"] as string;
		
		ret.playerName = jo["playerName"] as string;
		
		ret.damage = Convert.ToInt32(jo["damage"]);
		
			}
			catch(Exception e)
			{
				Logger.LogWarning("TOC Parse exception  " + e.ToString());
			}
			return ret;
		}
	}

	public class bossRank{
		
		/**
		 * 排名
		 */
		public int rank;
		
		/**
		 * 玩家伤害信息
		 */
		public bossDamage rankInfo;
		
		public bossRank(){
			
		}
		
		public JsonObject toJsonObject(){
			JsonObject jo = new JsonObject();
			jo.Add( "rank", rank );
			// rankInfo is placed as the bossDamage object itself, not as the result of its
			// toJsonObject.
			jo.Add( "rankInfo", rankInfo );
			return jo;
		}

		/// <summary>
		/// rank and rankInfo are both required. A missing rankInfo key throws before
		/// bossDamage.Parse runs, leaving rankInfo null. A rankInfo that is present but not an
		/// object passes null to bossDamage.Parse, which logs its own warning and returns an empty
		/// bossDamage.
		/// </summary>
		public static bossRank Parse(SimpleJson.JsonObject jo)
		{
			var ret = new bossRank();
			try
			{
				
		ret.rank = Convert.ToInt32(jo["rank"]);
		
		SimpleJson.JsonObject jo1 = jo["rankInfo"] as SimpleJson.JsonObject;
		ret.rankInfo = bossDamage.Parse(jo1);
		
			}
			catch(Exception e)
			{
				Logger.LogWarning("TOC Parse exception  " + e.ToString());
			}
			return ret;
		}
	}
}
