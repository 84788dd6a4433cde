/*
 * Turns the server's reply to entering the game into a snapshot of the player's state, which the
 * client then reads through read-only properties. Parse reads the inherited code first and, only
 * when it is OK, fills each field from the JSON key of the same name. Absent keys are skipped, so
 * lists stay empty, numbers stay 0 and objects stay null. Nested records are built by each type's
 * own static Parse. Any exception stops parsing at the failing key and is logged as a warning and
 * swallowed; Parse returns the code in every case.
 */
using System;
using System.Collections.Generic;
using SimpleJson;
using ZensaRix.Util;
using ZensaRix.Db;


namespace ZensaRix.NetWork
{
    /// <summary>
    /// An instance is filled by Parse and then only read. The list fields are created with the
    /// object and only appended to, never replaced or cleared, so a second Parse on the same
    /// instance would add its entries again after the first ones.
    /// </summary>
    public class STCnewEntry : STCObject
    {
        /// <summary>
        /// Each list field starts empty rather than null, so callers can iterate it even when the
        /// reply omits its key.
        /// </summary>
        private List<playerPveStage> pve_stage = new List<playerPveStage>();
        private List<playerPvpStage> pvp_stage = new List<playerPvpStage>();
        private List<playerForm> form = new List<playerForm>();
        /// <summary>
        /// Single-object fields stay null unless their key is present. If the key holds something
        /// other than a JSON object, the as cast passes null on to that type's Parse.
        /// </summary>
        private playerMeta meta;
        private playerInfo info;
        private List<playerCard> card = new List<playerCard>();
        /// <summary>
        /// new int() is 0. A reply without guildID leaves GuildID at 0, the same value that a
        /// present but null guildID gives through Convert.ToInt32.
        /// </summary>
        private int guildID = new int();
        private List<playerMail> mail = new List<playerMail>();
        private List<playerArmyCard> army = new List<playerArmyCard>();
        private playerSign sign;
        private shopStatus shop;
        private playerPackage player_pkg;
        private List<playerMission> mission = new List<playerMission> ();
        /// <summary>
        /// Holds the entries from the daily key, which are parsed with the same playerMission
        /// parser as mission but kept apart from them.
        /// </summary>
        private List<playerMission> daily = new List<playerMission> ();
        private List<playerRune> rune = new List<playerRune> ();
        
        private playerPvpCount pvpCount;
        /// <summary>
        /// Holds plain integers converted one by one from the features array, not parsed records.
        /// </summary>
        private List<int> features = new List<int> ();

        /// <summary>
        /// Stored as an int through Convert.ToInt32 and left at 0 when the key is absent.
        /// </summary>
        private int isActivityCodeClosed;

        private gameConfig gameConfig;
        
        private List<actMission> act_quest = new List<actMission> ();
        
        
        
        private gachaInfo gachaInfo;
        private gachaBox gachaBox;
        /// <summary>
        /// Kept as the raw string from the reply; no conversion to a date or time is done here.
        /// </summary>
        private string serverTime;
        private List<int> rouletteList = new List<int>();
        private List<validModules> validActivity = new List<validModules> ();

        private dailyPurchase dailyPurchaseGift;

        private List<activityInfo> activitySettings = new List<activityInfo> ();

        private int itemGiftID;

        private string purchaseMessage;
		
		private entryInfo entryInfo;
        
        public STCnewEntry()
        {
        }

        /// <summary>
        /// Reads jo in a fixed order, meta first and entryInfo last. An exception aborts the rest,
        /// so one bad value leaves every later field at its default while earlier fields keep their
        /// data. For example, if card is present but is not an array, CardJA is null and reading
        /// its Count throws. The warning is logged, and guildID, mail and everything after them
        /// stay unset, yet Parse still returns OK.
        /// </summary>
        public override ErrorCode Parse(JsonObject jo)
        {
            try
            {
                // code is assigned before the OK check. If the lookup or the conversion throws,
                // both catch blocks leave code at the value it already held, and that value is
                // returned. Convert.ToInt32 throws OverflowException for a number outside the int
                // range.
                code = (ErrorCode)Convert.ToInt32(jo["code"]);
                // With any other code, none of the data keys are read and every field keeps its
                // default.
                if(code == ErrorCode.OK)
                {
                    if (jo.ContainsKey("meta"))
                    {
                        JsonObject MetaJA = jo["meta"] as JsonObject;
                        meta = playerMeta.Parse(MetaJA);
                    }
                    
                    if (jo.ContainsKey("pve_stage"))
                    {
                        List<object> PveJA = jo["pve_stage"] as List<object>;
                        // as List<object> gives null when the value is not an array, and reading
                        // Count on null throws, which ends the whole Parse through the general
                        // catch. The length is read once before the loop.
                        for(int i=0,len = PveJA.Count;i<len;i++)
                        {
                            // Each element is cast to JsonObject. An element that is not an object
                            // reaches playerPveStage.Parse as null, and the result is added unless
                            // that call throws, so the list normally gets one entry per array
                            // element.
                            pve_stage.Add(playerPveStage.Parse(PveJA[i] as JsonObject));
                        }
                    }
                    if (jo.ContainsKey("pvp_stage"))
                    {
                        List<object> PvpJA = jo["pvp_stage"] as List<object>;
                        for(int i=0,len = PvpJA.Count;i<len;i++)
                        {
                            pvp_stage.Add(playerPvpStage.Parse(PvpJA[i] as JsonObject));
                        }
                    }
                    if (jo.ContainsKey("form"))
                    {
                        List<object> StcNewFormListJA = jo["form"] as List<object>;
                        for(int i=0,len = StcNewFormListJA.Count;i<len;i++)
                        {
                            form.Add(playerForm.Parse(StcNewFormListJA[i] as JsonObject));
                        }
                    }
                    if (jo.ContainsKey("info"))
                    {
                        JsonObject InfoJA = jo["info"] as JsonObject;
                        info = playerInfo.Parse(InfoJA);
                    }
                    if (jo.ContainsKey("card"))
                    {
                        List<object> CardJA = jo["card"] as List<object>;
                        for(int i=0,len = CardJA.Count;i<len;i++)
                        {
                            card.Add(playerCard.Parse(CardJA[i] as JsonObject));
                        }
                    }
                    if (jo.ContainsKey("guildID"))
                    {
                        // A fractional JSON number is rounded to the nearest integer by
                        // Convert.ToInt32, so 7.0 becomes 7. A string such as "7" is parsed
                        // instead.
                        guildID = Convert.ToInt32(jo["guildID"]);
                    }
                    if (jo.ContainsKey("mail"))
                    {
                        List<object> MailJA = jo["mail"] as List<object>;
                        for(int i=0,len = MailJA.Count;i<len;i++)
                        {
                            mail.Add(playerMail.Parse(MailJA[i] as JsonObject));
                        }
                    }
                    if (jo.ContainsKey("army"))
                    {
                        List<object> ArmyListJA = jo["army"] as List<object>;
                        for(int i=0,len = ArmyListJA.Count;i<len;i++)
                        {
                            army.Add(playerArmyCard.Parse(ArmyListJA[i] as JsonObject));
                        }
                    }
                    if (jo.ContainsKey("sign"))
                    {
                        JsonObject SignJA = jo["sign"] as JsonObject;
                        sign = playerSign.Parse(SignJA); 
                    }
                    if (jo.ContainsKey("shop"))
                    {
                        JsonObject ShopJA = jo["shop"] as JsonObject;
                        shop = shopStatus.Parse(ShopJA);
                    }
                    
                    if (jo.ContainsKey("player_pkg"))
                    {
                        JsonObject ItemJA = jo["player_pkg"] as JsonObject;
                        player_pkg = playerPackage.Parse(ItemJA);
                    }
                    
                    if (jo.ContainsKey("mission"))
                    {
                        List<object> MissionJA = jo["mission"] as List<object>;
                        for(int i=0,len = MissionJA.Count;i<len;i++)
                        {
                            mission.Add(playerMission.Parse(MissionJA[i] as JsonObject));
                        }
                    }
                    
                    if (jo.ContainsKey("daily"))
                    {
                        List<object> DailyJA = jo["daily"] as List<object>;
                        for(int i=0,len = DailyJA.Count;i<len;i++)
                        {
                            daily.Add(playerMission.Parse(DailyJA[i] as JsonObject));
                        }
                    }
                    
                    if (jo.ContainsKey("rune"))
                    {
                        List<object> RuneJA = jo["rune"] as List<object>;
                        for(int i=0,len = RuneJA.Count;i<len;i++)
                        {
                            rune.Add(playerRune.Parse(RuneJA[i] as JsonObject));
                        }
                    }
                    
                    if (jo.ContainsKey("pvpCount"))
                    {
                        JsonObject PvpCountJA = jo["pvpCount"] as JsonObject;
                        pvpCount = playerPvpCount.Parse(PvpCountJA);
                    }
                    if (jo.ContainsKey("features"))
                    {
                        List<object> FeaturesJA = jo["features"] as List<object>;
                        for(int i=0,len = FeaturesJA.Count;i<len;i++)
                        {
                            // Each element is converted directly, so a JSON null element becomes 0
                            // and a non-numeric string throws and stops parsing.
                            features.Add(Convert.ToInt32(FeaturesJA[i]));
                        }
                    }

                    if(jo.ContainsKey("isActivityCodeClosed"))
                    {
                        isActivityCodeClosed = Convert.ToInt32(jo["isActivityCodeClosed"]);
                    }
                    if(jo.ContainsKey("gameConfig"))
                    {
                        JsonObject gameConfigJA = jo["gameConfig"] as JsonObject;
                        // The type is named with its namespace because the field and the type
                        // share the name gameConfig. This keeps the static Parse call clearly on
                        // the type.
                        this.gameConfig = ZensaRix.NetWork.gameConfig.Parse(gameConfigJA);
                    }
                    if(jo.ContainsKey("act_quest"))
                    {
                        List<object> MissionJA = jo["act_quest"] as List<object>;
                        for(int i=0,len = MissionJA.Count;i<len;i++){
                            // Entries from act_quest are parsed with actMission, not with
                            // playerMission as the mission and daily lists are.
                            act_quest.Add(actMission.Parse(MissionJA[i] as JsonObject));
                        }
                    }
                    if(jo.ContainsKey("gachaInfo"))
                    {
                        JsonObject gachaInfoJA = jo["gachaInfo"] as JsonObject;
                        this.gachaInfo = ZensaRix.NetWork.gachaInfo.Parse(gachaInfoJA);
                    }
                    if(jo.ContainsKey("gachaBox"))
                    {
                        JsonObject gachaBoxJA = jo["gachaBox"] as JsonObject;
                        this.gachaBox = ZensaRix.NetWork.gachaBox.Parse(gachaBoxJA);
                    }
                    if(jo.ContainsKey("serverTime"))
                    {
                        // as string keeps only a JSON string. A numeric value would be stored as
                        // null without raising an error.
                        serverTime = jo["serverTime"] as string;
                    }
                    if (jo.ContainsKey("rouletteList"))
                    {
                        List<object> rouletteListJA = jo["rouletteList"] as List<object>;
                        for(int i=0,len = rouletteListJA.Count;i<len;i++)
                        {
                            // Filled the same way as features: one Convert.ToInt32 per element,
                            // with null elements giving 0.
                            rouletteList.Add(Convert.ToInt32(rouletteListJA[i]));
                        }
                    }
                    if (jo.ContainsKey("validActivity"))
                    {
                        List<object> validActivityListJA = jo["validActivity"] as List<object>;
                        for(int i=0,len = validActivityListJA.Count;i<len;i++)
                        {
                            // The list gets one validModules entry for each element of the
                            // validActivity array, in array order.
                            validActivity.Add(validModules.Parse(validActivityListJA[i] as JsonObject));
                        }
                    }
                    if (jo.ContainsKey("dailyPurchaseGift"))
                    {
                        JsonObject DailyPurchaseGiftJA = jo["dailyPurchaseGift"] as JsonObject;
                        dailyPurchaseGift = dailyPurchase.Parse(DailyPurchaseGiftJA); 
                    }
                    if (jo.ContainsKey("activitySettings"))
                    {
                        List<object> activitySettingsJA = jo["activitySettings"] as List<object>;
                        for(int i=0,len = activitySettingsJA.Count;i<len;i++)
                        {
                            activitySettings.Add(activityInfo.Parse(activitySettingsJA[i] as JsonObject));
                        }
                    }
                    if (jo.ContainsKey("itemGiftID"))
                    {
                        // Left at 0 when the key is absent, so 0 cannot be told apart from an
                        // explicit 0 in the reply.
                        itemGiftID = Convert.ToInt32(jo["itemGiftID"]);
                    }
                    //新增回傳字串內容
                    if (jo.ContainsKey("purchaseMessage"))
                    {
                        // As with serverTime, a non-string value becomes null without an error.
                        purchaseMessage = jo["purchaseMessage"] as string;
                    }
                    //送加入遊戲訊息
                    if (jo.ContainsKey("entryInfo"))
                    {
                        JsonObject entryInfoJA = jo["entryInfo"] as JsonObject;
                        // This is the last key read, so any earlier failure leaves EntryInfo null
                        // even on an OK reply.
                        this.entryInfo = ZensaRix.NetWork.entryInfo.Parse(entryInfoJA); 
                    }

                }

            }
            catch(KeyNotFoundException e)
            {
                // KeyNotFoundException gets its own handler only to give the log line a different
                // prefix. Both handlers log and swallow the exception, so Parse never throws to
                // its caller.
                Logger.LogWarning("STC Parse KeyNotFoundException  " + e.ToString());
            }
            catch(Exception e)
            {
                Logger.LogWarning("STC Parse exception  " + e.ToString());
            }
            // Returned even when parsing stopped part way, so OK alone does not prove that every
            // present key was read.
            return code;
        }
        
        /// <summary>
        /// The getters return the fields themselves, not copies. A caller that edits a returned
        /// list changes what every other reader of this object sees.
        /// </summary>
        public playerMeta Meta
        {
            get
            {
                return meta;
            }
        }
        public List<playerPveStage> Pve_stage
        {
            get
            {
                return pve_stage;
            }
        }
        public List<playerPvpStage> Pvp_stage
        {
            get
            {
                return pvp_stage;
            }
        }
        public List<playerForm> Form
        {
            get
            {
                return form;
            }
        }
        public playerInfo Info
        {
            get
            {
                return info;
            }
        }
        public List<playerCard> Card
        {
            get
            {
                return card;
            }
        }
        /// <summary>
        /// Reports 0 both for a missing guildID and for one that the server sent as 0.
        /// </summary>
        public int GuildID
        {
            get
            {
                return guildID;
            }
        }
        public List<playerMail> Mail
        {
            get
            {
                return mail;
            }
        }
        public List<playerArmyCard> Army
        {
            get
            {
                return army;
            }
        }
        public playerSign Sign
        {
            get
            {
                return sign;
            }
        }
        public shopStatus Shop
        {
            get
            {
                return shop;
            }
        }
        public playerPackage Player_pkg
        {
            get
            {
                return player_pkg;
            }
        }
        public List<playerMission> Mission
        {
            get
            {
                return mission;
            }
        }
        
        public List<playerMission> Daily
        {
            get
            {
                return daily;
            }
        }
        
        public List<playerRune> Rune
        {
            get
            {
                return rune;
            }
        }
        
        public playerPvpCount PvpCount
        {
            get
            {
                return pvpCount;
            }
        }
        public List<int> Features
        {
            get
            {
                return features;
            }
        }
        public int IsActivityCodeClosed
        {
            get{return isActivityCodeClosed;}
        }
        /// <summary>
        /// The return type is written with its namespace because the property's class also has a
        /// field named gameConfig.
        /// </summary>
        public ZensaRix.NetWork.gameConfig GameConfig
        {
            get{ return this.gameConfig; }
        }
        
        public List<actMission> Act_quest
        {
            get{return act_quest;}
        }
        public ZensaRix.NetWork.gachaInfo GachaInfo
        {
            get{ return this.gachaInfo; }
        }
        public ZensaRix.NetWork.gachaBox GachaBox
        {
            get{ return this.gachaBox; }
        }
        /// <summary>
        /// Null when the reply had no serverTime or had a non-string value there.
        /// </summary>
        public string ServerTime
        {
            get{ return serverTime; }
        }
        public List<int> RouletteList
        {
            get
            {
                return rouletteList;
            }
        }
        public List<validModules> ValidActivity
        {
            get
            {
                return validActivity;
            }
        }
        public dailyPurchase DailyPurchaseGift
        {
            get
            {
                return dailyPurchaseGift;
            }
        }
        
        public List<activityInfo> ActivitySettings
        {
            get
            {
                return activitySettings;
            }
        }
        public int ItemGiftID
        {
            get
            {
                return itemGiftID;
            }
        }
        //新增回傳字串內容
        public string PurchaseMessage
        {
            get
            {
                return purchaseMessage;
            }
        }
        //送加入遊戲訊息

        public ZensaRix.NetWork.entryInfo EntryInfo
        {
            // Null unless an OK reply carried an entryInfo object and every earlier key parsed
            // without an exception.
            get{ return this.entryInfo; }
        }
    }
}
