/*
 * Turns server push messages, each a JSON object, into typed results, one STCObject subclass per
 * message kind. Each Parse reads "code" first and returns at once if it is not ErrorCode.OK, so in
 * that case the payload fields keep their defaults: null references, zero ints and the empty lists
 * created at construction. Keys checked with ContainsKey are optional. Keys read directly are
 * required, and a missing one throws; the exception is caught, logged through Logger.LogWarning,
 * and the already stored code is returned. Nested values go to the Parse methods of the matching
 * data types, and read-only properties expose the results afterwards.
 */
namespace ZensaRix.NetWork {
    using System.Collections.Generic;
    using ZensaRix.Util;
    using SimpleJson;
    
    /// <summary>
    /// 玩家属性变化推送
    /// </summary>
    public class STCupdateMeta:STCObject {
    
        /// <summary>
        /// Stays null when the code is not OK or when the message has no "meta" key, so readers of
        /// Meta must check for null.
        /// </summary>
        playerMeta meta;
        public STCupdateMeta() {
        }
        /// <summary>
        /// Returns the code even after a caught exception, so an OK result does not prove that meta
        /// was filled in.
        /// </summary>
        public override ErrorCode Parse(JsonObject jo) {
            try {
                // A missing "code" key throws here before anything is assigned, so code keeps the
                // value it had before the call. Any integer is accepted by the enum cast, even one
                // that matches no named member.
                code = (ErrorCode)System.Convert.ToInt32(jo["code"]);
                if(code!=ErrorCode.OK) {
                    return code;
                }
                // The "as" cast gives null when "meta" holds something other than an object, such
                // as an array, and that null is passed on to playerMeta.Parse.
                if(jo.ContainsKey("meta")) {
                    JsonObject jsonObject = jo["meta"] as JsonObject;
                    meta = playerMeta.Parse(jsonObject);
                }
            }catch(System.Collections.Generic.KeyNotFoundException e) {
                Logger.LogWarning("STC Parse KeyNotFoundException  " + e.ToString());
            }catch(System.Exception e) {
                Logger.LogWarning("STC Parse exception  " + e.ToString());
            }
            return code;
        }
			  public playerMeta Meta {
				    get {
					      return meta;
				    }
			  }
    } //end STCupdateMeta
    /// <summary>
    /// 任务信息变化推送
    /// </summary>
    public class STCupdateMission:STCObject {
    
        /// <summary>
        /// The lists are created when the object is built, so Mission and Act_quest are never null
        /// and are simply empty when their keys are missing or the code is not OK.
        /// </summary>
        List<playerMission> mission=new List<playerMission>();
        List<actMission> act_quest=new List<actMission>();
        int diamondCost;
        public STCupdateMission() {
        }
        /// <summary>
        /// Fills three fields, each from its own optional key: mission, then act_quest, then
        /// diamondCost. An exception partway through keeps every entry added before it, so mission
        /// may be filled while act_quest stays empty.
        /// </summary>
        public override ErrorCode Parse(JsonObject jo) {
            try {
                code = (ErrorCode)System.Convert.ToInt32(jo["code"]);
                if(code!=ErrorCode.OK) {
                    return code;
                }
                if(jo.ContainsKey("mission")) {
                    // If "mission" holds something other than a JSON array, the "as" cast yields
                    // null and reading Count throws NullReferenceException, which the general
                    // catch logs.
                    List<object> jIArray = jo["mission"] as System.Collections.Generic.List<object>;
                    int jsonArrayLen = jIArray.Count;
                    for(int j=0; j<jsonArrayLen; j++) {
                        {
                            // Parse appends and never clears, so a second Parse call on the same
                            // instance adds duplicate entries after the first call's entries.
                            mission.Add(playerMission.Parse(jIArray[j] as JsonObject));
                        }
                    }
                }
                if(jo.ContainsKey("act_quest")) {
                    List<object> jIArray = jo["act_quest"] as System.Collections.Generic.List<object>;
                    int jsonArrayLen = jIArray.Count;
                    for(int j=0; j<jsonArrayLen; j++) {
                        {
                            act_quest.Add(actMission.Parse(jIArray[j] as JsonObject));
                        }
                    }
                }
                if(jo.ContainsKey("diamondCost")) {
                    // Convert.ToInt32 rounds a fractional JSON number to the nearest even integer,
                    // so 2.5 gives 2 and 3.5 gives 4. It throws OverflowException above
                    // Int32.MaxValue, which leaves diamondCost at its previous value.
                    diamondCost = System.Convert.ToInt32(jo["diamondCost"]);
                }
			        }catch(System.Collections.Generic.KeyNotFoundException e) {
				          Logger.LogWarning("STC Parse KeyNotFoundException  "+e.ToString());
			        }catch(System.Exception e) {
				          Logger.LogWarning("STC Parse exception  "+e.ToString());
			        }
            // When the code is OK, the return value stays OK even if a later step threw, because
            // code was set before the failure.
            return code;
        }
			  public List<playerMission> Mission {
				    get {
					      return mission;
				    }
			  }
			  public List<actMission> Act_quest {
				    get {
					      return act_quest;
				    }
			  }
			  public int DiamondCost {
				    get {
					      return diamondCost;
				    }
			  }
    } //end STCupdateMission
    /// <summary>
    /// 大转盘刷新推送
    /// </summary>
    public class STCupdateNewRoulette:STCObject {
    
        /// <summary>
        /// Holds plain integers taken straight from the JSON array, with no nested object parsing.
        /// </summary>
        List<int> newOpenRoulette=new List<int>();
        public STCupdateNewRoulette() {
        }
        public override ErrorCode Parse(JsonObject jo) {
            try {
                code = (ErrorCode)System.Convert.ToInt32(jo["code"]);
                if(code!=ErrorCode.OK) {
                    return code;
                }
                if(jo.ContainsKey("newOpenRoulette")) {
                    List<object> jIArray = jo["newOpenRoulette"] as System.Collections.Generic.List<object>;
                    int jsonArrayLen = jIArray.Count;
                    for(int j=0; j<jsonArrayLen; j++) {
                        {
                            // Each element is converted on its own. A non-numeric string throws
                            // FormatException, so the list keeps only the elements before the bad
                            // one.
                            newOpenRoulette.Add(System.Convert.ToInt32(jIArray[j]));
                        }
                    }
                }
			        }catch(System.Collections.Generic.KeyNotFoundException e) {
				          Logger.LogWarning("STC Parse KeyNotFoundException  "+e.ToString());
			        }catch(System.Exception e) {
				          Logger.LogWarning("STC Parse exception  "+e.ToString());
			        }
            return code;
        }
			  public List<int> NewOpenRoulette {
				    get {
					      return newOpenRoulette;
				    }
			  }
    } //end STCupdateNewRoulette
    /// <summary>
    /// 荣耀变化推送
    /// </summary>
    public class STCupdatePlayerGlory:STCObject {
    
        /// <summary>
        /// Set only on the success path. It is null when the code is not OK or when "data" fails to
        /// parse.
        /// </summary>
        playerGlory data;
        public STCupdatePlayerGlory() {
        }
        public override ErrorCode Parse(JsonObject jo) {
            try {
                code = (ErrorCode)System.Convert.ToInt32(jo["code"]);
                if(code!=ErrorCode.OK) {
                    return code;
                }
                // "data" is required. A missing key throws KeyNotFoundException, is logged by the
                // first catch, and leaves this.data null while the method still returns OK.
                JsonObject data= jo["data"] as JsonObject;
                this.data = playerGlory.Parse(data);
			        }catch(System.Collections.Generic.KeyNotFoundException e) {
				          Logger.LogWarning("STC Parse KeyNotFoundException  "+e.ToString());
			        }catch(System.Exception e) {
				          Logger.LogWarning("STC Parse exception  "+e.ToString());
			        }
            return code;
        }
			  public playerGlory Data {
				    get {
					      return data;
				    }
			  }
    } //end STCupdatePlayerGlory
    /// <summary>
    /// 补领补偿信息变化推送
    /// </summary>
    public class STCupdatePlayerMetaRecoverInfo:STCObject {
    
        /// <summary>
        /// Carries no payload, so a caller gets only the code from Parse.
        /// </summary>
        public STCupdatePlayerMetaRecoverInfo() {
        }
        /// <summary>
        /// The single outcome beyond logging is the code: a missing or unconvertible "code" is
        /// logged and the earlier value of code is returned.
        /// </summary>
        public override ErrorCode Parse(JsonObject jo) {
            try {
                code = (ErrorCode)System.Convert.ToInt32(jo["code"]);
                if(code!=ErrorCode.OK) {
                    return code;
                }
			        }catch(System.Collections.Generic.KeyNotFoundException e) {
				          Logger.LogWarning("STC Parse KeyNotFoundException  "+e.ToString());
			        }catch(System.Exception e) {
				          Logger.LogWarning("STC Parse exception  "+e.ToString());
			        }
            return code;
        }
    } //end STCupdatePlayerMetaRecoverInfo
    /// <summary>
    /// 玩家名改变推送
    /// </summary>
    public class STCupdatePlayerName:STCObject {
    
        /// <summary>
        /// Null unless the code is OK and "playerName" is present as a JSON string.
        /// </summary>
        string playerName;
        public STCupdatePlayerName() {
        }
        public override ErrorCode Parse(JsonObject jo) {
            try {
                code = (ErrorCode)System.Convert.ToInt32(jo["code"]);
                if(code!=ErrorCode.OK) {
                    return code;
                }
                if(jo.ContainsKey("playerName")) {
                    // A number or other non-string value under "playerName" becomes null through
                    // the "as" cast rather than throwing.
                    playerName = jo["playerName"] as string;
                }
			        }catch(System.Collections.Generic.KeyNotFoundException e) {
				          Logger.LogWarning("STC Parse KeyNotFoundException  "+e.ToString());
			        }catch(System.Exception e) {
				          Logger.LogWarning("STC Parse exception  "+e.ToString());
			        }
            return code;
        }
			  public string PlayerName {
				    get {
					      return playerName;
				    }
			  }
    } //end STCupdatePlayerName
    /// <summary>
    /// 道具信息变化
    /// </summary>
    public class STCupdateProp:STCObject {
    
        /// <summary>
        /// Filled by appending the result of cellMap.Parse for each element of "prop", keeping the
        /// order of the JSON array.
        /// </summary>
        List<cellMap> prop=new List<cellMap>();
        public STCupdateProp() {
        }
        public override ErrorCode Parse(JsonObject jo) {
            try {
                code = (ErrorCode)System.Convert.ToInt32(jo["code"]);
                if(code!=ErrorCode.OK) {
                    return code;
                }
                if(jo.ContainsKey("prop")) {
                    // An empty array leaves the loop with no iterations, so the list stays empty,
                    // just as when the key is absent.
                    List<object> jIArray = jo["prop"] as System.Collections.Generic.List<object>;
                    int jsonArrayLen = jIArray.Count;
                    for(int j=0; j<jsonArrayLen; j++) {
                        {
                            prop.Add(cellMap.Parse(jIArray[j] as JsonObject));
                        }
                    }
                }
			        }catch(System.Collections.Generic.KeyNotFoundException e) {
				          Logger.LogWarning("STC Parse KeyNotFoundException  "+e.ToString());
			        }catch(System.Exception e) {
				          Logger.LogWarning("STC Parse exception  "+e.ToString());
			        }
            return code;
        }
			  public List<cellMap> Prop {
				    get {
					      return prop;
				    }
			  }
    } //end STCupdateProp
    /// <summary>
    /// 购买后推送
    /// </summary>
    public class STCupdatePurchase:STCObject {
    
        /// <summary>
        /// The six payload fields fall into two groups: meta and purchase, which are required, and
        /// the rest, which are optional. The ints default to 0 when their keys are missing.
        /// </summary>
        playerMeta meta;
        purchaseInfo purchase;
        vipChange changeInfo;
        int monthCardLeft;
		int weekCardLeft;
        int itemGiftID;
        public STCupdatePurchase() {
        }
        public override ErrorCode Parse(JsonObject jo) {
            try {
                code = (ErrorCode)System.Convert.ToInt32(jo["code"]);
                if(code!=ErrorCode.OK) {
                    return code;
                }
                // meta is read before purchase. If "purchase" is missing, meta is already set when
                // the exception is caught, and the method returns OK with purchase still null.
                JsonObject meta= jo["meta"] as JsonObject;
                this.meta = playerMeta.Parse(meta);
                // A missing "meta" throws on the line above first, so purchase and every optional
                // field after it stay at their defaults.
                JsonObject purchase= jo["purchase"] as JsonObject;
                this.purchase = purchaseInfo.Parse(purchase);
                // changeInfo stays null when the key is missing, so ChangeInfo must be checked for
                // null even on a successful push.
                if(jo.ContainsKey("changeInfo")) {
                    JsonObject changeInfo= jo["changeInfo"] as JsonObject;
                    this.changeInfo = vipChange.Parse(changeInfo);
                }
                // A missing monthCardLeft and a value of 0 sent by the server both read back as 0
                // through MonthCardLeft.
                if(jo.ContainsKey("monthCardLeft")) {
                    monthCardLeft = System.Convert.ToInt32(jo["monthCardLeft"]);
                }
		            // Read in the same way as monthCardLeft and independent of it, so either one
		            // can be present without the other.
		            if(jo.ContainsKey("weekCardLeft")) {
			                weekCardLeft = System.Convert.ToInt32(jo["weekCardLeft"]);
		            }
                // Read after all other fields, so an earlier exception leaves itemGiftID at 0.
                if(jo.ContainsKey("itemGiftID")) {
                    itemGiftID = System.Convert.ToInt32(jo["itemGiftID"]);
                }
			        }catch(System.Collections.Generic.KeyNotFoundException e) {
				          Logger.LogWarning("STC Parse KeyNotFoundException  "+e.ToString());
			        }catch(System.Exception e) {
				          Logger.LogWarning("STC Parse exception  "+e.ToString());
			        }
            return code;
        }
			  public playerMeta Meta {
				    get {
					      return meta;
				    }
			  }
			  public purchaseInfo Purchase {
				    get {
					      return purchase;
				    }
			  }
			  public vipChange ChangeInfo {
				    get {
					      return changeInfo;
				    }
			  }
			  public int MonthCardLeft {
				    get {
					      return monthCardLeft;
				    }
			  }
			  public int WeekCardLeft {
				    get {
					      return weekCardLeft;
				    }
			  }
			  public int ItemGiftID {
				    get {
					      return itemGiftID;
				    }
			  }
    } //end STCupdatePurchase
    /// <summary>
    /// pvp挑战次数推送
    /// </summary>
    public class STCupdatePvpCount:STCObject {
    
        /// <summary>
        /// Null unless "pvpCount" is present and the code is OK.
        /// </summary>
        playerPvpCount pvpCount;
        public STCupdatePvpCount() {
        }
        public override ErrorCode Parse(JsonObject jo) {
            try {
                code = (ErrorCode)System.Convert.ToInt32(jo["code"]);
                if(code!=ErrorCode.OK) {
                    return code;
                }
                // "pvpCount" is a required key, so its absence is logged and Parse still returns
                // the OK code already stored.
                JsonObject pvpCount= jo["pvpCount"] as JsonObject;
                this.pvpCount = playerPvpCount.Parse(pvpCount);
			        }catch(System.Collections.Generic.KeyNotFoundException e) {
				          Logger.LogWarning("STC Parse KeyNotFoundException  "+e.ToString());
			        }catch(System.Exception e) {
				          Logger.LogWarning("STC Parse exception  "+e.ToString());
			        }
            return code;
        }
			  public playerPvpCount PvpCount {
				    get {
					      return pvpCount;
				    }
			  }
    } //end STCupdatePvpCount
    /// <summary>
    /// pvp阶位推送
    /// </summary>
    public class STCupdatePvpStage:STCObject {
    
        /// <summary>
        /// Follows the same required-object pattern as pvpCount: the only key read after "code" is
        /// "pvpStage", handed to playerPvpStage.Parse.
        /// </summary>
        playerPvpStage pvpStage;
        public STCupdatePvpStage() {
        }
        public override ErrorCode Parse(JsonObject jo) {
            try {
                code = (ErrorCode)System.Convert.ToInt32(jo["code"]);
                if(code!=ErrorCode.OK) {
                    return code;
                }
                // A non-object value under "pvpStage" reaches playerPvpStage.Parse as null,
                // because of the "as" cast.
                JsonObject pvpStage= jo["pvpStage"] as JsonObject;
                this.pvpStage = playerPvpStage.Parse(pvpStage);
			        }catch(System.Collections.Generic.KeyNotFoundException e) {
				          Logger.LogWarning("STC Parse KeyNotFoundException  "+e.ToString());
			        }catch(System.Exception e) {
				          Logger.LogWarning("STC Parse exception  "+e.ToString());
			        }
            return code;
        }
			  public playerPvpStage PvpStage {
				    get {
					      return pvpStage;
				    }
			  }
    } //end STCupdatePvpStage
    /// <summary>
    /// 删除好友后推送
    /// </summary>
    public class STCupdateRemoveFriend:STCObject {
    
        /// <summary>
        /// The id of the removed friend as sent in "playerId". It is null on failure or when the
        /// value is not a string.
        /// </summary>
        string playerId;
        public STCupdateRemoveFriend() {
        }
        public override ErrorCode Parse(JsonObject jo) {
            try {
                code = (ErrorCode)System.Convert.ToInt32(jo["code"]);
                if(code!=ErrorCode.OK) {
                    return code;
                }
                // Read without a ContainsKey check, so a missing "playerId" is logged as
                // KeyNotFoundException and the property stays null.
                playerId = jo["playerId"] as string;
			        }catch(System.Collections.Generic.KeyNotFoundException e) {
				          Logger.LogWarning("STC Parse KeyNotFoundException  "+e.ToString());
			        }catch(System.Exception e) {
				          Logger.LogWarning("STC Parse exception  "+e.ToString());
			        }
            return code;
        }
			  public string PlayerId {
				    get {
					      return playerId;
				    }
			  }
    } //end STCupdateRemoveFriend
    /// <summary>
    /// 大转盘刷新推送
    /// </summary>
    public class STCupdateRouletteCntZero:STCObject {
    
        /// <summary>
        /// One rouletteRefreshCnt is added per element of "roulette_cnts". The list is not cleared
        /// between calls.
        /// </summary>
        List<rouletteRefreshCnt> roulette_cnts=new List<rouletteRefreshCnt>();
        public STCupdateRouletteCntZero() {
        }
        public override ErrorCode Parse(JsonObject jo) {
            try {
                code = (ErrorCode)System.Convert.ToInt32(jo["code"]);
                if(code!=ErrorCode.OK) {
                    return code;
                }
                // A missing "roulette_cnts" key is treated the same as an empty array: the list
                // stays empty and the code is returned unchanged.
                if(jo.ContainsKey("roulette_cnts")) {
                    List<object> jIArray = jo["roulette_cnts"] as System.Collections.Generic.List<object>;
                    int jsonArrayLen = jIArray.Count;
                    for(int j=0; j<jsonArrayLen; j++) {
                        {
                            roulette_cnts.Add(rouletteRefreshCnt.Parse(jIArray[j] as JsonObject));
                        }
                    }
                }
			        }catch(System.Collections.Generic.KeyNotFoundException e) {
				          Logger.LogWarning("STC Parse KeyNotFoundException  "+e.ToString());
			        }catch(System.Exception e) {
				          Logger.LogWarning("STC Parse exception  "+e.ToString());
			        }
            return code;
        }
			  public List<rouletteRefreshCnt> Roulette_cnts {
				    get {
					      return roulette_cnts;
				    }
			  }
    } //end STCupdateRouletteCntZero
    /// <summary>
    /// 符文推送
    /// </summary>
    public class STCupdateRune:STCObject {
    
        /// <summary>
        /// Appended in the order of the "rune" array, with no de-duplication by any field.
        /// </summary>
        List<playerRune> rune=new List<playerRune>();
        public STCupdateRune() {
        }
        public override ErrorCode Parse(JsonObject jo) {
            try {
                code = (ErrorCode)System.Convert.ToInt32(jo["code"]);
                if(code!=ErrorCode.OK) {
                    return code;
                }
                if(jo.ContainsKey("rune")) {
                    List<object> jIArray = jo["rune"] as System.Collections.Generic.List<object>;
                    int jsonArrayLen = jIArray.Count;
                    for(int j=0; j<jsonArrayLen; j++) {
                        {
                            rune.Add(playerRune.Parse(jIArray[j] as JsonObject));
                        }
                    }
                }
			        }catch(System.Collections.Generic.KeyNotFoundException e) {
				          Logger.LogWarning("STC Parse KeyNotFoundException  "+e.ToString());
			        }catch(System.Exception e) {
				          Logger.LogWarning("STC Parse exception  "+e.ToString());
			        }
            return code;
        }
			  public List<playerRune> Rune {
				    get {
					      return rune;
				    }
			  }
    } //end STCupdateRune
    /// <summary>
    /// scroll变化推送
    /// </summary>
    public class STCupdateScrolls:STCObject {
    
        /// <summary>
        /// Filled from the "updates" key, whose elements are parsed with cellMap.Parse.
        /// </summary>
        List<cellMap> updates=new List<cellMap>();
        public STCupdateScrolls() {
        }
        /// <summary>
        /// Each element of "updates" goes through cellMap.Parse and is appended to updates.
        /// </summary>
        public override ErrorCode Parse(JsonObject jo) {
            try {
                code = (ErrorCode)System.Convert.ToInt32(jo["code"]);
                if(code!=ErrorCode.OK) {
                    return code;
                }
                if(jo.ContainsKey("updates")) {
                    List<object> jIArray = jo["updates"] as System.Collections.Generic.List<object>;
                    int jsonArrayLen = jIArray.Count;
                    for(int j=0; j<jsonArrayLen; j++) {
                        {
                            updates.Add(cellMap.Parse(jIArray[j] as JsonObject));
                        }
                    }
                }
			        }catch(System.Collections.Generic.KeyNotFoundException e) {
				          Logger.LogWarning("STC Parse KeyNotFoundException  "+e.ToString());
			        }catch(System.Exception e) {
				          Logger.LogWarning("STC Parse exception  "+e.ToString());
			        }
            return code;
        }
			  public List<cellMap> Updates {
				    get {
					      return updates;
				    }
			  }
    } //end STCupdateScrolls
    /// <summary>
    /// 服务器商店变化推送
    /// </summary>
    public class STCupdateServerShopList:STCObject {
    
        /// <summary>
        /// type is required; itemList, lefts, boughts and nextRefreshClock are optional. The three
        /// lists are independent arrays, and no code here matches their lengths or indexes against
        /// each other.
        /// </summary>
        int type;
        List<serverShopList> itemList=new List<serverShopList>();
        List<cellMap> lefts=new List<cellMap>();
        List<cellMap> boughts=new List<cellMap>();
        int nextRefreshClock;
        public STCupdateServerShopList() {
        }
        public override ErrorCode Parse(JsonObject jo) {
            try {
                code = (ErrorCode)System.Convert.ToInt32(jo["code"]);
                if(code!=ErrorCode.OK) {
                    return code;
                }
                // Read before any list. A missing "type" throws here, so all three lists stay
                // empty and nextRefreshClock stays 0 even though the result is OK.
                type = System.Convert.ToInt32(jo["type"]);
                if(jo.ContainsKey("itemList")) {
                    List<object> jIArray = jo["itemList"] as System.Collections.Generic.List<object>;
                    int jsonArrayLen = jIArray.Count;
                    for(int j=0; j<jsonArrayLen; j++) {
                        {
                            itemList.Add(serverShopList.Parse(jIArray[j] as JsonObject));
                        }
                    }
                }
                // Uses its own jIArray scoped to this if block, so the arrays for itemList, lefts
                // and boughts do not share a variable.
                if(jo.ContainsKey("lefts")) {
                    List<object> jIArray = jo["lefts"] as System.Collections.Generic.List<object>;
                    int jsonArrayLen = jIArray.Count;
                    for(int j=0; j<jsonArrayLen; j++) {
                        {
                            lefts.Add(cellMap.Parse(jIArray[j] as JsonObject));
                        }
                    }
                }
                if(jo.ContainsKey("boughts")) {
                    List<object> jIArray = jo["boughts"] as System.Collections.Generic.List<object>;
                    int jsonArrayLen = jIArray.Count;
                    for(int j=0; j<jsonArrayLen; j++) {
                        {
                            boughts.Add(cellMap.Parse(jIArray[j] as JsonObject));
                        }
                    }
                }
                // Absent means 0, which can't be told apart from a value of 0 sent by the server.
                if(jo.ContainsKey("nextRefreshClock")) {
                    nextRefreshClock = System.Convert.ToInt32(jo["nextRefreshClock"]);
                }
			        }catch(System.Collections.Generic.KeyNotFoundException e) {
				          Logger.LogWarning("STC Parse KeyNotFoundException  "+e.ToString());
			        }catch(System.Exception e) {
				          Logger.LogWarning("STC Parse exception  "+e.ToString());
			        }
            return code;
        }
			  public int Type {
				    get {
					      return type;
				    }
			  }
			  public List<serverShopList> ItemList {
				    get {
					      return itemList;
				    }
			  }
			  public List<cellMap> Lefts {
				    get {
					      return lefts;
				    }
			  }
			  public List<cellMap> Boughts {
				    get {
					      return boughts;
				    }
			  }
			  public int NextRefreshClock {
				    get {
					      return nextRefreshClock;
				    }
			  }
    } //end STCupdateServerShopList
    /// <summary>
    /// 商店变化推送
    /// </summary>
    public class STCupdateShop:STCObject {
    
        /// <summary>
        /// shopType is required, while list and nextRefreshClock are optional.
        /// </summary>
        int shopType;
        List<shopList> list=new List<shopList>();
        int nextRefreshClock;
        public STCupdateShop() {
        }
        public override ErrorCode Parse(JsonObject jo) {
            try {
                code = (ErrorCode)System.Convert.ToInt32(jo["code"]);
                if(code!=ErrorCode.OK) {
                    return code;
                }
                // Converted before "list" is read, so a missing or non-numeric "shopType" leaves
                // list empty and nextRefreshClock at 0.
                shopType = System.Convert.ToInt32(jo["shopType"]);
                if(jo.ContainsKey("list")) {
                    List<object> jIArray = jo["list"] as System.Collections.Generic.List<object>;
                    int jsonArrayLen = jIArray.Count;
                    for(int j=0; j<jsonArrayLen; j++) {
                        {
                            list.Add(shopList.Parse(jIArray[j] as JsonObject));
                        }
                    }
                }
                if(jo.ContainsKey("nextRefreshClock")) {
                    // Converted with Convert.ToInt32, so a JSON number such as 1700.6 is stored as
                    // 1701.
                    nextRefreshClock = System.Convert.ToInt32(jo["nextRefreshClock"]);
                }
			        }catch(System.Collections.Generic.KeyNotFoundException e) {
				          Logger.LogWarning("STC Parse KeyNotFoundException  "+e.ToString());
			        }catch(System.Exception e) {
				          Logger.LogWarning("STC Parse exception  "+e.ToString());
			        }
            return code;
        }
			  public int ShopType {
				    get {
					      return shopType;
				    }
			  }
			  /// <summary>
			  /// Returns the stored list itself rather than a copy, so changes made by a caller are
			  /// seen through this object.
			  /// </summary>
			  public List<shopList> List {
				    get {
					      return list;
				    }
			  }
			  public int NextRefreshClock {
				    get {
					      return nextRefreshClock;
				    }
			  }
    } //end STCupdateShop
    /// <summary>
    /// 播放玩家炫耀推送
    /// </summary>
    public class STCupdateShowCard:STCObject {
    
        /// <summary>
        /// Has no fields, so the code is the only information it gives.
        /// </summary>
        public STCupdateShowCard() {
        }
        public override ErrorCode Parse(JsonObject jo) {
            try {
                code = (ErrorCode)System.Convert.ToInt32(jo["code"]);
                if(code!=ErrorCode.OK) {
                    return code;
                }
			        }catch(System.Collections.Generic.KeyNotFoundException e) {
				          Logger.LogWarning("STC Parse KeyNotFoundException  "+e.ToString());
			        }catch(System.Exception e) {
				          Logger.LogWarning("STC Parse exception  "+e.ToString());
			        }
            return code;
        }
    } //end STCupdateShowCard
    /// <summary>
    /// 状态变化推送
    /// </summary>
    public class STCupdateStatus:STCObject {
    
        /// <summary>
        /// Parses only "code" and shares the error-handling pattern of the other classes: the code
        /// is returned and any exception is logged.
        /// </summary>
        public STCupdateStatus() {
        }
        public override ErrorCode Parse(JsonObject jo) {
            try {
                code = (ErrorCode)System.Convert.ToInt32(jo["code"]);
                if(code!=ErrorCode.OK) {
                    return code;
                }
			        }catch(System.Collections.Generic.KeyNotFoundException e) {
				          Logger.LogWarning("STC Parse KeyNotFoundException  "+e.ToString());
			        }catch(System.Exception e) {
				          Logger.LogWarning("STC Parse exception  "+e.ToString());
			        }
            return code;
        }
    } //end STCupdateStatus
} //end namespace
