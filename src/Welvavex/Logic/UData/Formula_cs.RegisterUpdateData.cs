/*
 * Binds a handler to each of many named server pushes on the shared SocketClient, and keeps the
 * client's cached player state in step with the server. Each handler reads optional keys from the
 * pushed JSON object and parses them into record types. It writes the records into singleton
 * stores such as LocalUserData, WelfareAwardData, RouletteData, SocialData, TalkData and
 * UserBuyData. It then tells the UI through UpdateUI, GUIEventMgr delegates, IEventFactory events
 * or EventSystem. The handlers share no state with one another except those singletons, and none
 * of them takes effect until RegisterUpdateData has run.
 */
using System;
using System.Collections.Generic;
using SimpleJson;
using ZensaRix.Util;
using ZensaRix.Event;
using ZensaRix.NetWork;
using ZensaRix.UI;
using ZensaRix.Db;
using Welvavex.Logic.PlayerPackage;
using Welvavex.Logic.Util;
using Welvavex.Logic.UI.Frame;

namespace Welvavex.Logic.UData
{

    public partial class Formula_cs
    {

        /// <summary>
        /// Each RegisterBroadcastEvent call binds an anonymous delegate to one push name, and the
        /// delegate receives that push's JSON object as jo. A handler reads a key only after
        /// ContainsKey confirms it, so an absent key is skipped. A key that is present must hold
        /// the JSON type the code casts to: an as-cast to the wrong type gives null, and a foreach
        /// over null throws NullReferenceException.
        /// </summary>
        static public void RegisterUpdateData()
        {

            // The LogMsg call only traces the push name that is about to be bound; the same
            // pattern repeats before most registrations below.
            Logger.LogMsg("pushActivitySetting");
            SocketClient.ShareInstance().RegisterBroadcastEvent("pushActivitySetting",
            delegate(JsonObject jo)
            {
                // The settings and quests parts are independent, so a push may carry either one,
                // both or neither. All parsed activityInfo records go to WelfareAwardData in one
                // AddAcvitityData call.
                if ( jo.ContainsKey("settings"))
                {
                    List<object> setList = jo["settings"] as List<object>;
                    List<activityInfo> actList = new List<activityInfo>();

                    foreach ( JsonObject settingObj in setList )
                    {
                        activityInfo actInfo = activityInfo.Parse(settingObj);
                        actList.Add(actInfo);
                    }
                    WelfareAwardData.Inst().AddAcvitityData(actList);
                }

                // The quests part uses the list form of UpdateActivityQuest. The act_quest part of
                // updateMission calls a single-record form once per entry instead.
                if ( jo.ContainsKey("quests") )
                {
                    List<object> questList = jo["quests"] as List<object>;
                    List<actMission> questInfoList = new List<actMission>();
                    foreach (JsonObject questObj in questList)
                    {
                        actMission quest = actMission.Parse(questObj);
                        questInfoList.Add(quest);
                    }
                    WelfareAwardData.Inst().UpdateActivityQuest(questInfoList);
                }                
            }
            );

            Logger.LogMsg("updatePurchase");
            SocketClient.ShareInstance().RegisterBroadcastEvent("updatePurchase",
            delegate(JsonObject jo)
            {

                // The meta part goes through NetUpdata_Meta with false as its second argument.
                // updateMeta sends the same kind of record with true.
                if (jo.ContainsKey("meta"))
                {

                    JsonObject metaObj = jo["meta"] as JsonObject;
                    playerMeta metaInfo = playerMeta.Parse(metaObj);
                    LocalUserData.GetInstance().NetUpdata_Meta(metaInfo,false);
                }

                if (jo.ContainsKey("purchase"))
                {

                    JsonObject metaObj = jo["purchase"] as JsonObject;
                    purchaseInfo purchaseInfo = purchaseInfo.Parse(metaObj);
                    LocalUserData.GetInstance().UpdataPurchaseInfo(purchaseInfo);
                }
                // Convert.ToInt32 turns the numeric value that SimpleJson produced (a long or a
                // double) into an int. A value outside the int range throws OverflowException.
                if (jo.ContainsKey("monthCardLeft"))
                {
                    UserBuyData.GetInstance().MonthHasDay = Convert.ToInt32(jo["monthCardLeft"]);
                }
                if (jo.ContainsKey("weekCardLeft"))
                {
                    UserBuyData.GetInstance().WeekHasDay = Convert.ToInt32(jo["weekCardLeft"]);
                }
                if (jo.ContainsKey("itemGiftID"))
                {
                    LocalUserData.GetInstance().special_rewards_id = Convert.ToInt32(jo["itemGiftID"]);
                }

                // UpdateUI runs on every updatePurchase push, even one in which none of the keys
                // above were present.
                UpdateUI();
            }
            );

            Logger.LogMsg("updateCard");
            SocketClient.ShareInstance().RegisterBroadcastEvent("updateCard",
            delegate(JsonObject jo)
            {
                // Cards are stored one at a time. Their ids are collected in payload order so that
                // the formation frame can be handed exactly the cards that changed.
                if (jo.ContainsKey("card"))
                {
                    List<object> cardAry = jo["card"] as List<object>;

                    List<int> update = new List<int>();
                    foreach (JsonObject cardObj in cardAry)
                    {
                        playerCard card = playerCard.Parse(cardObj);

                        update.Add(card.id);
                        LocalUserData.GetInstance().NetUpdata_Card(card);
                    }
                    // The refresh runs in this order: general UI, the level-up delegate, the
                    // formation frame, then the backpack delegate. Each GUIEventMgr delegate is
                    // checked for null because it has no value when nothing subscribes.
                    UpdateUI();
                    if (GUIEventMgr.EventLvUpRefreshUI != null)
                    {
                        GUIEventMgr.EventLvUpRefreshUI();
                    }

                    // The as-cast gives null when GetFrame returns nothing or returns a frame of
                    // another type. In either case the formation update is skipped.
                    ChangeFormFrame form = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eChangeFormArmy) as ChangeFormFrame;
                    if (null != form)
                    {
                        form.UpdateCard(update);
                    }
                    if ( GUIEventMgr.EventRefBackPackUI != null)
                    {
                        GUIEventMgr.EventRefBackPackUI();
                    }
                }
            }
            );

            Logger.LogMsg("updateMaterials");
            SocketClient.ShareInstance().RegisterBroadcastEvent("updateMaterials",
            delegate(JsonObject jo)
            {
                // Every material entry updates the package store. After the loop, a single
                // Event_UpDataItem goes out for the whole material category, with a null item and
                // id 0, instead of one event per entry.
                if (jo.ContainsKey("updates"))
                {
                    List<object> materials = jo["updates"] as List<object>;

                    foreach (JsonObject mtrObj in materials)
                    {
                        cellMap material = cellMap.Parse(mtrObj);
                        LocalUserData.GetInstance().mPlayerPackageData.UpPlerMatItem(material);
                    }
                    Event_UpDataItem evt = new Event_UpDataItem(EPlayerPackageType.eMaterial, null, 0);
                    IEventFactory.GetInstance().SendEvent(evt);
                }
            }
            );

            Logger.LogMsg("updateScrolls");
            SocketClient.ShareInstance().RegisterBroadcastEvent("updateScrolls",
            delegate(JsonObject jo)
            {
                // Scrolls follow the same pattern as materials, but each entry is stored through
                // UpdataDrawItem and the one closing event names the eDrawings category.
                if (jo.ContainsKey("updates"))
                {
                    List<object> materials = jo["updates"] as List<object>;

                    foreach (JsonObject mtrObj in materials)
                    {
                        cellMap material = cellMap.Parse(mtrObj);
                        LocalUserData.GetInstance().mPlayerPackageData.UpdataDrawItem(material);
                    }
                    Event_UpDataItem evt = new Event_UpDataItem(EPlayerPackageType.eDrawings, null, 0);
                    IEventFactory.GetInstance().SendEvent(evt);
                 
                }
            }
            );
            Logger.LogMsg("updateNewRoulette");
            SocketClient.ShareInstance().RegisterBroadcastEvent("updateNewRoulette",
            delegate(JsonObject jo)
            {
                // Roulette ids are converted to int in payload order and passed in one list. An
                // empty array still calls AddRoulette, with an empty list.
                if (jo.ContainsKey("newOpenRoulette"))
                {
                    List<object> rouletteList = jo["newOpenRoulette"] as List<object>;
                    List<int> ridList = new List<int>();
                    for (int i = 0, length = rouletteList.Count; i < length; i++)
                    {
                        ridList.Add(Convert.ToInt32(rouletteList[i]));
                    }

                    RouletteData.GetInstance().AddRoulette(ridList);
                }
            }
            );
            // No trace log precedes this registration. The force value, together with a first
            // argument of 1, is turned into an achievement id by GetGoogleAchievementsId, and that
            // id is passed to GoogleManager's UnlockAchievement.
            SocketClient.ShareInstance().RegisterBroadcastEvent("recordHighestForce",
                delegate(JsonObject jo)
            {
                if (jo.ContainsKey("force"))
                {
                    string aId = GetGoogleAchievementsId(1,Convert.ToInt32(jo["force"]));
                    global::GoogleManager.Instance.UnlockAchievement(aId);
                }
            });

            Logger.LogMsg("updateRouletteCntZero");
            SocketClient.ShareInstance().RegisterBroadcastEvent("updateRouletteCntZero",
                delegate(JsonObject jo)
            {
                // For each count record, the refresh-price event carrying rid and the two free
                // counts is sent before RouletteData.ZeroRefreshDate receives the same record.
                if (jo.ContainsKey("roulette_cnts"))
                {
                    List<object> rouletteCntList = jo["roulette_cnts"] as List<object>;

                    foreach (JsonObject cellObj in rouletteCntList)
                    {
                        rouletteRefreshCnt rrc = rouletteRefreshCnt.Parse(cellObj);
                        // The return leaves the whole delegate, not just this entry. Entries
                        // earlier in the array have already been applied, and later ones are never
                        // processed. updateServerShopList uses continue in the same situation.
                        if (null == rrc)
                        {
                            Logger.LogWarning("Error:rouletteRefreshCnt is null");
                            return;
                        }
                        IEventFactory.GetInstance().SendEvent(new Event_RefreshRouPrice(rrc.rid, rrc.today_free_cnt, rrc.today_free_refresh_cnt));
                        RouletteData.GetInstance().ZeroRefreshDate(rrc);
                    }
                }
            });
            Logger.LogMsg("updateGameConfig");
            SocketClient.ShareInstance().RegisterBroadcastEvent("updateGameConfig",
            delegate(JsonObject jo)
            {
                // Only the parsed config's module field is stored, through UpdateMainFeatrue. An
                // Event_UpdateMainFeature with no payload is sent afterwards.
                if (jo.ContainsKey("gameConfig"))
                {
                    JsonObject gameCfgObj = jo["gameConfig"] as JsonObject;

                    gameConfig gameConfig = gameConfig.Parse(gameCfgObj);
                    LocalUserData.GetInstance().UpdateMainFeatrue(gameConfig.module);
                    Event_UpdateMainFeature eve = new Event_UpdateMainFeature();
                    IEventFactory.GetInstance().SendEvent(eve);
                }
            }
            );           

            Logger.LogMsg("updateServerShopList");
            SocketClient.ShareInstance().RegisterBroadcastEvent("updateServerShopList",
            delegate(JsonObject jo)
            {
                // Every part of this push is optional. A missing type or nextRefreshClock stays 0
                // and a missing list stays empty. The event at the end is sent in every case, so
                // an empty push still reaches listeners, carrying these defaults.
                int shopType = 0;
                if (jo.ContainsKey("type"))
                {
                    shopType = Convert.ToInt32(jo["type"]); ;
                }

                List<serverShopList> serverShopItemList = new List<serverShopList>();
                if (jo.ContainsKey("itemList"))
                {
                    List<object> itemList = jo["itemList"] as List<object>;
                    foreach (JsonObject cellObj in itemList)
                    {
                        serverShopList shop = serverShopList.Parse(cellObj);
                        // A null parse result is logged and skipped with continue, so the
                        // remaining entries are still delivered. The lefts and boughts loops
                        // handle nulls the same way.
                        if (null == shop)
                        {
                            Logger.LogWarning("Error:serverShopList is null");
                            continue;
                        }
                        serverShopItemList.Add(shop);
                    }

                }
             
                // The lefts and boughts arrays are both parsed as cellMap lists but kept apart.
                // They are passed to the event in that order, after the item list.
                List<cellMap> leftsList = new List<cellMap>();
                if (jo.ContainsKey("lefts"))
                {
                    List<object> leftsCelllst = jo["lefts"] as List<object>;
                    foreach (JsonObject cellObj in leftsCelllst)
                    {
                        cellMap lefts = cellMap.Parse(cellObj);
                        if (null == lefts)
                        {
                            Logger.LogWarning("Error:lefts cellMap  is null");
                            continue;
                        }
                        leftsList.Add(lefts);
                    }
                }
                List<cellMap> boughts = new List<cellMap>();
                if (jo.ContainsKey("boughts"))
                {
                    List<object> boughtsCelllist = jo["boughts"] as List<object>;
                    foreach (JsonObject cellObj in boughtsCelllist)
                    {
                        cellMap buyhts = cellMap.Parse(cellObj);
                        if (null == buyhts)
                        {
                            Logger.LogWarning("Error:bough cellMap  is null");
                            continue;
                        }
                        boughts.Add(buyhts);
                    }
                }
                int refreshTime = 0;
                if (jo.ContainsKey("nextRefreshClock"))
                {
                    refreshTime = Convert.ToInt32(jo["nextRefreshClock"]);
                }
                // Nothing from this push is stored locally. The parsed shop state reaches only the
                // listeners of Event_RefreshRouletteShop.
                IEventFactory.GetInstance().SendEvent(new Event_RefreshRouletteShop(shopType, serverShopItemList, leftsList, boughts, refreshTime));
            });

            Logger.LogMsg("updateShop");
            SocketClient.ShareInstance().RegisterBroadcastEvent("updateShop",
            delegate(JsonObject jo)
            {
                // shopType and NextRefreshClock default to 0 and are read before the list, so both
                // are set by the time RefArenaShop uses them.
                int shopType = 0;
                int NextRefreshClock = 0;
                List<shopList> slA = new List<shopList>();

                if (jo.ContainsKey("shopType"))
                {
                    shopType = Convert.ToInt32(jo["shopType"]); ;
                }

                if (jo.ContainsKey("nextRefreshClock"))
                {
                    NextRefreshClock = Convert.ToInt32(jo["nextRefreshClock"]); ;
                }

                // The store changes only when a list is present, and a present list replaces the
                // shop contents through RefArenaShop together with the type and refresh clock.
                if (jo.ContainsKey("list"))
                {
                    List<object> shopLst = jo["list"] as List<object>;

                    slA.Clear();

                    foreach (JsonObject shopObj in shopLst)
                    {
                        shopList sl = shopList.Parse(shopObj);

                        slA.Add(sl);
                    }

                    LocalUserData.GetInstance().RefArenaShop(slA, shopType, NextRefreshClock);
                }

                // The shop refresh delegate fires even when the push had no list and nothing was
                // stored.
                if (GUIEventMgr.EventShopRefreshUI != null)
                {
                    GUIEventMgr.EventShopRefreshUI();
                }
            }
          );

            Logger.LogMsg("updateBoss");
            SocketClient.ShareInstance().RegisterBroadcastEvent("updateBoss",
            delegate(JsonObject jo)
            {
                // The boss HP is written to GameActInstance before the world boss delegate runs,
                // so a subscriber that reads BossHp sees the new value. A push without boss_hp
                // does nothing.
                if (jo.ContainsKey("boss_hp"))
                {
                    LocalUserData.GetInstance().GameActInstance.BossHp = Convert.ToInt32(jo["boss_hp"]);
                    if (GUIEventMgr.EventWorldbossRefreshUI != null)
                    {
                        GUIEventMgr.EventWorldbossRefreshUI();
                    }
                }
            }
           );

            Logger.LogMsg("updateEqptChip");
            SocketClient.ShareInstance().RegisterBroadcastEvent("updateEqptChip",
            delegate(JsonObject jo)
            {
                // Each chip is stored first, and then an event is chosen by count. For example,
                // num 3 sends Event_UpDataItem, while num 0 or a negative num sends
                // Event_RemoveItem with id 0. In both cases the fragment delegate then receives
                // the chip's id and num, once per entry.
                if (jo.ContainsKey("eqptChip"))
                {
                    List<object> materials = jo["eqptChip"] as List<object>;

                    foreach (JsonObject mtrObj in materials)
                    {
                        cellMap material = cellMap.Parse(mtrObj);
                        LocalUserData.GetInstance().mPlayerPackageData.UpPlerFragItem(material);
                        if ( material.num > 0)
                        {
                            Event_UpDataItem evt = new Event_UpDataItem(EPlayerPackageType.eEquipFragment, null, 0);
                            IEventFactory.GetInstance().SendEvent(evt);
                        }
                        else
                        {
                            Event_RemoveItem evt = new Event_RemoveItem(EPlayerPackageType.eEquipFragment,0);
                            IEventFactory.GetInstance().SendEvent(evt);
                        }
                        if (GUIEventMgr.EventEquipFragRefreshUI != null)
                        {
                            GUIEventMgr.EventEquipFragRefreshUI(material.id, material.num);
                        }

                    }
                }
            }
            );

            Logger.LogMsg("updateProp");
            SocketClient.ShareInstance().RegisterBroadcastEvent("updateProp",
            delegate(JsonObject jo)
            {

                // A prop with num above 0 is stored and then announced with Event_UpDataItem,
                // which carries the prop id. Otherwise, for example with num 0, Event_RemoveItem
                // is sent first and the store receives the zero count afterwards. The backpack
                // delegate runs once, after the loop.
                if (jo.ContainsKey("prop"))
                {
                    List<object> PropLst = jo["prop"] as List<object>;
                    foreach (JsonObject PropObj in PropLst)
                    {
                        cellMap Prop = cellMap.Parse(PropObj);
                        if (Prop.num > 0)
                        {
                            LocalUserData.GetInstance().mPlayerPackageData.UpdPropItem(Prop);
                            Event_UpDataItem evt = new Event_UpDataItem(EPlayerPackageType.ePorp, null, Prop.id);
                            IEventFactory.GetInstance().SendEvent(evt);
                        }
                        else
                        {
                            Event_RemoveItem evt = new Event_RemoveItem(EPlayerPackageType.ePorp, Prop.id);
                            IEventFactory.GetInstance().SendEvent(evt);
                            LocalUserData.GetInstance().mPlayerPackageData.UpdPropItem(Prop);
                        }
                    }
                    if (GUIEventMgr.EventRefBackPackUI != null)
                    {
                        GUIEventMgr.EventRefBackPackUI();
                    }
                }


            }
        );

            Logger.LogMsg("joinArena");
            SocketClient.ShareInstance().RegisterBroadcastEvent("joinArena",
            delegate(JsonObject jo)
            {
                // A single arenaRank object, not a list, replaces the stored rank through
                // RefresharenaRank, and UpdateUI follows.
                if (jo.ContainsKey("arenaInfo"))
                {
                    JsonObject arenaInfoObj = jo["arenaInfo"] as JsonObject;

                    arenaRank info = arenaRank.Parse(arenaInfoObj);
                    
                    LocalUserData.GetInstance().RefresharenaRank(info);

                    UpdateUI();
                }
            }
        );


            Logger.LogMsg("updateMeta");
            SocketClient.ShareInstance().RegisterBroadcastEvent("updateMeta",
            delegate(JsonObject jo)
            {
                // Here NetUpdata_Meta receives true, unlike updatePurchase. UpdateUI runs first
                // and the exp pool delegate runs second.
                if (jo.ContainsKey("meta"))
                {
                    JsonObject metaObj = jo["meta"] as JsonObject;
                    playerMeta metaInfo = playerMeta.Parse(metaObj);
                    LocalUserData.GetInstance().NetUpdata_Meta(metaInfo,true);
                    UpdateUI();
                    if (GUIEventMgr.EventLvUpRefreshExpPool != null)
                    {
                        GUIEventMgr.EventLvUpRefreshExpPool();
                    }
                }
                
            }
          );


            Logger.LogMsg("pushWorldChat");
            SocketClient.ShareInstance().RegisterBroadcastEvent("pushWorldChat",
            delegate(JsonObject jo)
            {
                // Chat messages are parsed in payload order and inserted with a single call that
                // passes 1 and true.
                if (jo.ContainsKey("chats"))
                {
                    List<object> metaObj = jo["chats"] as List<object>;
                    List<chatMessage> listA = new List<chatMessage>();
                    

                    foreach (JsonObject cell in metaObj)
                    {
                        listA.Add(chatMessage.Parse(cell));
                    }

                    TalkData.GetInstance().InsertChatMessage(1, listA,true);
                }

            }
            );

            Logger.LogMsg("addFriend");
            SocketClient.ShareInstance().RegisterBroadcastEvent("addFriend",
            delegate(JsonObject jo)
            {
                // The new friend is added through AddNewFriend_RemoveFromApplyList. A "friendlist"
                // event with a null argument then goes through EventSystem, which is a different
                // dispatcher from the IEventFactory used elsewhere in this method.
                if (jo.ContainsKey("friend"))
                {
                    JsonObject friendObj = jo["friend"] as JsonObject;
                    playerFriend newfriend = playerFriend.Parse(friendObj);
                    SocialData.Get().AddNewFriend_RemoveFromApplyList(newfriend);

                    UpdateUI();
                    EventSystem.Instance().DispatchEvent("friendlist", null);
                }
            }
            );
            Logger.LogMsg("updateRemoveFriend");
            SocketClient.ShareInstance().RegisterBroadcastEvent("updateRemoveFriend",
            delegate(JsonObject jo)
            {
                // playerId is read with an as string cast, so a value that is not a string reaches
                // deleteFriendById as null.
                if (jo.ContainsKey("playerId"))
                {
                    SocialData.Get().deleteFriendById(jo["playerId"] as string);
                    UpdateUI();
                }
            }
           );

            Logger.LogMsg("applyFriend");
            SocketClient.ShareInstance().RegisterBroadcastEvent("applyFriend",
            delegate(JsonObject jo)
            {
                if (jo.ContainsKey("friend"))
                {
                    JsonObject friendObj = jo["friend"] as JsonObject;
                    playerFriend newfriend = playerFriend.Parse(friendObj);
                    // The applicant is appended straight to applyingFriend, with no duplicate
                    // check at this point, and Event_ReceiveFriendRemind is sent after UpdateUI.
                    SocialData.Get().applyingFriend.Add(newfriend);

                    UpdateUI();

                    IEventFactory.GetInstance().SendEvent(new Event_ReceiveFriendRemind());
                }
            }
            );
            

            Logger.LogMsg("updateRune");
            SocketClient.ShareInstance().RegisterBroadcastEvent("updateRune",
            delegate(JsonObject jo)
            {
                if (jo.ContainsKey("rune"))
                {
                    List<object> runes = jo["rune"] as List<object>;
                    foreach (JsonObject runeObj in runes)
                    {
                        // Each rune is stored with false as AddRuneListData's second argument. Its
                        // id and count then go to EventEquipFragRefreshUI, the same delegate that
                        // updateEqptChip uses. UpdateUI runs once, after all runes.
                        playerRune rune = playerRune.Parse(runeObj);

                        LocalUserData.GetInstance().AddRuneListData(rune, false);

                        if (GUIEventMgr.EventEquipFragRefreshUI != null)
                        {
                            GUIEventMgr.EventEquipFragRefreshUI(rune.id, rune.num);
                        }

                    }

                    UpdateUI();
                }
            }
            );

            Logger.LogMsg("updateArmy");
            SocketClient.ShareInstance().RegisterBroadcastEvent("updateArmy",
            delegate(JsonObject jo)
            {
                if (jo.ContainsKey("army"))
                {
                    // Every army card goes through AddArmyData, and a single UpdateUI follows the
                    // loop.
                    List<object> Armys = jo["army"] as List<object>;
                    foreach (JsonObject ArmyObj in Armys)
                    {
                        playerArmyCard mArmy = playerArmyCard.Parse(ArmyObj);

                        LocalUserData.GetInstance().AddArmyData(mArmy);
                    }

                    UpdateUI();
                }
            }
            );


            Logger.LogMsg("updateTreasure");
            SocketClient.ShareInstance().RegisterBroadcastEvent("updateTreasure",
            delegate(JsonObject jo)
            {
                if (jo.ContainsKey("treasure"))
                {
                    // Treasures are parsed as equipment and stored through UpdateEquipItem, as in
                    // updateEquipment. They send no per-item Event_UpDataItem, only the backpack
                    // delegate once at the end.
                    List<object> treasures = jo["treasure"] as List<object>;
                    foreach (JsonObject treasureObj in treasures)
                    {
                        equipment treasure = equipment.Parse(treasureObj);
                        LocalUserData.GetInstance().mPlayerPackageData.UpdateEquipItem(treasure);
                    }

                    if (GUIEventMgr.EventRefBackPackUI != null)
                    {
                        GUIEventMgr.EventRefBackPackUI();
                    }
                }
            }
            );

            Logger.LogMsg("updateTreasureChip");
 

            Logger.LogMsg("newPvpHistory");
            SocketClient.ShareInstance().RegisterBroadcastEvent("newPvpHistory",
            delegate(JsonObject jo)
            {
                if (jo.ContainsKey("pvpHis"))
                {
                    // pvpHis is a single object. It is passed to AddPvpHistoryAtIndexZero, and
                    // UpdateUI follows.
                    JsonObject pvpHisObj = jo["pvpHis"] as JsonObject;

                    pvpHistory pvpHis = pvpHistory.Parse(pvpHisObj);
                    
                    LocalUserData.GetInstance().AddPvpHistoryAtIndexZero(pvpHis);
                    
                    UpdateUI();
                }
            }
            );

            Logger.LogMsg("updateBuilding");
            SocketClient.ShareInstance().RegisterBroadcastEvent("updateBuilding",
            delegate(JsonObject jo)
            {
                Logger.Assert(false, "jo" + jo.ToString());

                // The building arrives as one object, which NetUpdateBuildingData applies before
                // UpdateUI.
                if (jo.ContainsKey("building"))
                {
                    JsonObject buildObj = jo["building"] as JsonObject;

                    playerBuilding building = playerBuilding.Parse(buildObj);

                    LocalUserData.GetInstance().NetUpdateBuildingData(building);

                    UpdateUI();
                }
            }
            );
            Logger.LogMsg("updateEquipment");
            SocketClient.ShareInstance().RegisterBroadcastEvent("updateEquipment",
            delegate(JsonObject jo)
            {
                // Unlike materials and treasures, each equipment entry sends its own
                // Event_UpDataItem carrying the parsed equipment object. The backpack and level-up
                // delegates then run once each.
                if (jo.ContainsKey("eqpt"))
                {
                    List<object> equipObj = jo["eqpt"] as List<object>;
                    foreach (JsonObject eqObj in equipObj)
                    {
                        equipment eq = equipment.Parse(eqObj);
                        LocalUserData.GetInstance().mPlayerPackageData.UpdateEquipItem(eq);
                        Event_UpDataItem evt = new Event_UpDataItem(EPlayerPackageType.eEquipment, eq, 0);
                        IEventFactory.GetInstance().SendEvent(evt);
                    }
                    if (GUIEventMgr.EventRefBackPackUI != null)
                    {
                        GUIEventMgr.EventRefBackPackUI();
                    }
                    if (GUIEventMgr.EventLvUpRefreshUI != null)
                    {
                        GUIEventMgr.EventLvUpRefreshUI();
                    }
                }
            }
            );


            Logger.LogMsg("pushNewMail");
            SocketClient.ShareInstance().RegisterBroadcastEvent("pushNewMail",
            delegate(JsonObject jo)
            {
                if (jo.ContainsKey("newMail"))
                {
                    // Mails are enqueued in payload order. The mail delegate runs once, after the
                    // whole batch.
                    List<object> newMail = jo["newMail"] as List<object>;
                    foreach (JsonObject newMailObj in newMail)
                    {
                        LocalUserData.GetInstance().MailEnqueue(playerMail.Parse(newMailObj));
                    }
                    if (GUIEventMgr.EventMailRefeshUI != null)
                    {
                        GUIEventMgr.EventMailRefeshUI();
                    }
                }
            }
            );




            Logger.LogMsg("updateMission");
            SocketClient.ShareInstance().RegisterBroadcastEvent("updateMission",
            delegate(JsonObject jo)
            {
                // The mission, act_quest and diamondCost parts are independent, and each one is
                // applied only when its key is present.
                if (jo.ContainsKey("mission"))
                {
                    List<object> missionAry = jo["mission"] as List<object>;
                    foreach (JsonObject missObj in missionAry)
                    {
                        playerMission mission = playerMission.Parse(missObj);

                        // Static quest data is looked up for every entry but used only when a new
                        // MissionData is built. An existing entry keeps its stored data and has
                        // only mission.done copied over, after which MissionDone recomputes done
                        // from the merged record.
                        quest_info.quest_info_data data = GetAllQuestInfoById(mission.id);
                        if (LocalUserData.GetInstance().missionsDic.ContainsKey(mission.id))
                        {
                            //获得该成就数据
                            MissionData missData = LocalUserData.GetInstance().missionsDic[mission.id];
                            missData.mission.done = mission.done;
                            missData.done = MissionDone(missData);//根据行为判断完成情况
                        }
                        else
                        {
                            //组装新成就数据
                            MissionData missData = new MissionData();
                            missData.mission = mission;
                            missData.data = data;
                            missData.done = MissionDone(missData);
                            // A new entry is added to both missions and missionsDic, so the list
                            // and the dictionary hold the same MissionData object. Later in-place
                            // edits through the dictionary are therefore seen through the list as
                            // well.
                            LocalUserData.GetInstance().missions.Add(missData);
                            LocalUserData.GetInstance().missionsDic.Add(missData.mission.id, missData);
                        }

                    }
                    UpdateUI();
                }
                // Each act_quest entry goes to the single-record form of UpdateActivityQuest, and
                // UpdateUI runs after the batch.
                if (jo.ContainsKey("act_quest"))
                {
                    List<object> missionAry = jo["act_quest"] as List<object>;
                    foreach (JsonObject missObj in missionAry)
                    {
                        actMission mission = actMission.Parse(missObj);
                        WelfareAwardData.Inst().UpdateActivityQuest(mission);
                    }
                    UpdateUI();
                }
                // diamondCost is stored without a UI refresh.
                if (jo.ContainsKey("diamondCost"))
                {
                    LocalUserData.GetInstance().diamondCost = Convert.ToInt32(jo["diamondCost"]);
                }
            }
        );



            Logger.LogMsg("updateDaily");
            SocketClient.ShareInstance().RegisterBroadcastEvent("updateDaily",
            delegate(JsonObject jo)
            {
                if (jo.ContainsKey("daily"))
                {
                    List<object> missionAry = jo["daily"] as List<object>;
                    foreach (JsonObject missObj in missionAry)     //每日任务
                    {
                        playerMission mission = playerMission.Parse(missObj);

                        // Unlike updateMission, a fresh DailyMissionData is built for every entry
                        // and replaces the old object instead of editing it in place.
                        daily_reward_info.daily_reward_info_data data = GetAllDailyQuestInfoById(mission.id);

                        DailyMissionData dmData = new DailyMissionData();
                        dmData.mission = mission;
                        dmData.data = data;
                        dmData.done = DailyMissionDone(dmData);


                        //更新
                        if (LocalUserData.GetInstance().dailyMissionsDic.ContainsKey(dmData.mission.id))
                        {
                            for (int i = 0; i < LocalUserData.GetInstance().dailyMissions.Count; ++i)
                            {
                                DailyMissionData it = LocalUserData.GetInstance().dailyMissions[i];
                                if (it.mission.id == dmData.mission.id)
                                {
                                    LocalUserData.GetInstance().dailyMissions[i] = dmData;
                                    break;
                                }
                            }
                            LocalUserData.GetInstance().dailyMissionsDic[dmData.mission.id] = dmData;
                        }
                        else
                        {
                            // An unknown id is appended to the list and added to the dictionary,
                            // keeping the two collections in step.
                            LocalUserData.GetInstance().dailyMissions.Add(dmData);
                            LocalUserData.GetInstance().dailyMissionsDic.Add(dmData.mission.id, dmData);
                        }
                    }
                    UpdateUI();
                }
            }
            );
            Logger.LogMsg("updateDailyAll");
            SocketClient.ShareInstance().RegisterBroadcastEvent("updateDailyAll",
            delegate(JsonObject jo)
            {
                if (jo.ContainsKey("daily"))
                {
                    List<object> missionAry = jo["daily"] as List<object>;

                    // Both collections are cleared before they are rebuilt, so daily missions
                    // missing from this push disappear. A duplicate id within the payload makes
                    // Dictionary.Add throw ArgumentException, which leaves the rebuild partly
                    // done.
                    LocalUserData.GetInstance().dailyMissions.Clear();
                    LocalUserData.GetInstance().dailyMissionsDic.Clear();

                    foreach (JsonObject missObj in missionAry)     //每日任务
                    {
                        playerMission mission = playerMission.Parse(missObj);

                        daily_reward_info.daily_reward_info_data data = GetAllDailyQuestInfoById(mission.id);

                        DailyMissionData dmData = new DailyMissionData();
                        dmData.mission = mission;
                        dmData.data = data;
                        dmData.done = DailyMissionDone(dmData);
                        LocalUserData.GetInstance().dailyMissions.Add(dmData);
                        LocalUserData.GetInstance().dailyMissionsDic.Add(dmData.mission.id, dmData);

                    }
                    UpdateUI();
                }
            }
        );

            Logger.LogMsg("updateEnergyGoldShop");
            SocketClient.ShareInstance().RegisterBroadcastEvent("updateEnergyGoldShop",
            delegate(JsonObject jo)
            {
                // The energy/gold shop status is stored through UpdateShopStatus, with no UI
                // refresh.
                if (jo.ContainsKey("shop"))
                {
                    JsonObject shopObj = jo["shop"] as JsonObject;

                    LocalUserData.GetInstance().UpdateShopStatus(shopStatus.Parse(shopObj));
                }
            }
            );
            Logger.LogMsg("updatePvpStage");
            SocketClient.ShareInstance().RegisterBroadcastEvent("updatePvpStage",
            delegate(JsonObject jo)
            {
                // The PvP stage is stored with no UI refresh, whereas updatePvpCount calls
                // UpdateUI.
                if (jo.ContainsKey("pvpStage"))
                {
                    JsonObject stageObj = jo["pvpStage"] as JsonObject;

                    LocalUserData.GetInstance().NetPvpstage(playerPvpStage.Parse(stageObj));

                }
            }
            );


            Logger.LogMsg("updatePvpCount");
            SocketClient.ShareInstance().RegisterBroadcastEvent("updatePvpCount",
            delegate(JsonObject jo)
            {
                if (jo.ContainsKey("pvpCount"))
                {
                    JsonObject countObj = jo["pvpCount"] as JsonObject;

                    LocalUserData.GetInstance().NetUpdatePvpCount(playerPvpCount.Parse(countObj));
                    UpdateUI();
                }
            }
            );
            Logger.LogMsg("updateGachaBox");
            SocketClient.ShareInstance().RegisterBroadcastEvent("updateGachaBox",
            delegate(JsonObject jo)
            {
                // The gacha box is stored only; no event or UI call follows.
                if (jo.ContainsKey("gachaBox"))
                {
                    JsonObject gachaObj = jo["gachaBox"] as JsonObject;

                    LocalUserData.GetInstance().UpdateGachaBox(gachaBox.Parse(gachaObj));
                }
            }
            );

            Logger.LogMsg("dateChangeUpdate");
            SocketClient.ShareInstance().RegisterBroadcastEvent("dateChangeUpdate",
            delegate(JsonObject jo)
            {
                // Every part of this push is nested under sign. A push without sign leaves card
                // days, shops, gacha, activities and daily purchase untouched and skips UpdateUI.
                if (jo.ContainsKey("sign"))
                {
                    JsonObject signObj = jo["sign"] as JsonObject;

                    LocalUserData.GetInstance().DateChangeUpdate(playerSign.Parse(signObj));


                    if (jo.ContainsKey("monthCardLeft"))
                    {
                        UserBuyData.GetInstance().MonthHasDay = Convert.ToInt32(jo["monthCardLeft"]);
                    }

                    if (jo.ContainsKey("weekCardLeft"))
                    {
                        UserBuyData.GetInstance().WeekHasDay = Convert.ToInt32(jo["weekCardLeft"]);
                    }


                    // ShopNextRef receives each cellMap's num first and its id second. The shop
                    // delegate runs once, after all entries.
                    if (jo.ContainsKey("shopRefresh"))
                    {
                        List<object> shopReflist = jo["shopRefresh"] as List<object>;
                        foreach (JsonObject shopObj in shopReflist)
                        {
                            cellMap da = cellMap.Parse(shopObj);
                            LocalUserData.GetInstance().ShopNextRef(da.num, da.id);
                        }

                        if (GUIEventMgr.EventShopRefreshUI != null)
                        {
                            GUIEventMgr.EventShopRefreshUI();
                        }
                    }
                    
                    // Gacha info is not stored here. Its fields are copied into an
                    // Event_UpdateGachaInfo, and multiItems is cleared before being refilled so
                    // that the event holds only this push's items.
                    if (jo.ContainsKey("gacha"))
                    {
                        JsonObject gachaObj = jo["gacha"] as JsonObject;
                        ZensaRix.NetWork.gachaInfo gachaInfo = gachaInfo.Parse(gachaObj);
                        Event_UpdateGachaInfo upGachaInfo = new Event_UpdateGachaInfo();
                        upGachaInfo.gold_cnt = gachaInfo.gold_cnt;
                        upGachaInfo.goldRecoveryTime = gachaInfo.goldRecoveryTime;
                        upGachaInfo.diamondRecoveryTime = gachaInfo.diamondRecoveryTime;
                        upGachaInfo.gold1st = gachaInfo.gold1st;
                        upGachaInfo.free1st = gachaInfo.free1st;
                        upGachaInfo.multiple = gachaInfo.multiple;
                        upGachaInfo.multiItems.Clear();
                        for (int i = 0; i < gachaInfo.multiItems.Count; i++)
                        {
                            upGachaInfo.multiItems.Add(gachaInfo.multiItems[i]);
                        }
                       
                        IEventFactory.GetInstance().SendEvent(upGachaInfo);
                            
                     
                    }


                    // A shopRefreshPrice value that is null, not a list, or empty triggers an
                    // assert and no update. Otherwise each price cellMap goes to
                    // UpdateShopRefreshPrice in order.
                    if (jo.ContainsKey("shopRefreshPrice"))
                    {
                        List<object> shopRefreshList = jo["shopRefreshPrice"] as List<object>;

                        Logger.LogWarning(jo["shopRefreshPrice"].ToString()); 
                        if (null == shopRefreshList || 0 >= shopRefreshList.Count)
                        {
                            Logger.Assert(false,"Error:TOC_dateChangeUpdate shopRefreshPrice is null");
                        }
                        else
                        {
                            foreach (JsonObject shoRefrObj in shopRefreshList)
                            {
                                cellMap shopRefrCons = cellMap.Parse(shoRefrObj);
                                LocalUserData.GetInstance().UpdateShopRefreshPrice(shopRefrCons);
                            }
                        }
                    }

                   
                    // Valid activity modules are collected into one list and passed whole to
                    // UpdateActStageValid.
                    if ( jo.ContainsKey("validActivity"))
                    {
                        List<object> lstActivity = jo["validActivity"] as List<object>;
                        List<validModules> lstModules = new List<validModules>();
                        validModules activity;
                        foreach(JsonObject item in lstActivity){
                            activity = validModules.Parse(item);
                            lstModules.Add(activity);
                        }
                        LocalUserData.GetInstance().GameActInstance.UpdateActStageValid(lstModules);
                    }
                    

                    // daily_purchase is converted to int and passed to UpdataPurchaseDiam.
                    if (jo.ContainsKey("daily_purchase"))
                    {
                        LocalUserData.GetInstance().UpdataPurchaseDiam(Convert.ToInt32(jo["daily_purchase"]));
                    }

                    // UpdateUI runs once, after all the sign-dependent parts have been applied.
                    UpdateUI();
                }
            }
            );

            Logger.LogMsg("updatePlayerGlory");
            SocketClient.ShareInstance().RegisterBroadcastEvent("updatePlayerGlory",
            delegate(JsonObject jo)
            {
                // When data is missing an assert fires, but UpdateUI at the end still runs.
                if (jo.ContainsKey("data"))
                {
                    LocalUserData.GetInstance().GameActInstance.UpdateDottStage(playerGlory.Parse(jo["data"] as JsonObject));
                }
                else
                {
                    ZensaRix.Util.Logger.Assert(false, " data not found! ");
                }
                UpdateUI();            
            }
            );

            Logger.LogMsg("updateTowerCard");
            SocketClient.ShareInstance().RegisterBroadcastEvent("updateTowerCard",
            delegate(JsonObject jo)
            {
                // Unlike most handlers here, a missing key logs a warning and returns early. Null
                // parse results are dropped, an empty array still reaches UpdateDottCards as an
                // empty list, and no UI refresh follows.
                if (false == jo.ContainsKey("cardInfo"))
                {
                    Logger.LogWarning("TOC_updateGloryCard error! not found field cardInfo");
                    return;
                }

                List<object> cardList = jo["cardInfo"] as List<object>;
                List<gloryCard> updateList = new List<gloryCard>();
                gloryCard card = null;
                foreach (JsonObject cardObj in cardList)
                {
                    card = gloryCard.Parse(cardObj);
                    if (null != card)
                    {
                        updateList.Add(card);
                    }
                }
                LocalUserData.GetInstance().GameActInstance.UpdateDottCards(updateList);

            });
        }

    }
}
