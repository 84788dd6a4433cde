/*
 * Handles logging in to the game server. EntryGame sends an entry request for the current server,
 * and NewEntryGame sends one that carries a new player name. A successful reply is loaded into the
 * client's data singletons (LocalUserData, WelfareAwardData, UserBuyData and others), and then an
 * Event_EntryGame is raised. EntryGame loads the data through UpdateEntryData inside a timer
 * callback, while NewEntryGame loads it inline. The static entryStc passes the last entry reply to
 * SendLoginSuccessEvent. After the data is loaded, ConnectGCM registers for push notifications,
 * and gcmSuccess keeps the push ID upload to one send.
 */
using System;
using ZensaRix.NetWork;
using ZensaRix.Event;
using ZensaRix.MLan;
using Welvavex.Logic.UI;
using SimpleJson;
using Welvavex.Logic.UData;
using Welvavex.Logic.Util;
using ZensaRix.Time;
using ZensaRix.Util;

namespace Welvavex.Logic.NetWork
{
    public class LoginHandler
    {
        /// <summary>
        /// Sends the entry request for ServerData's current server id and handles the reply. The
        /// reply is stored in the static entryStc before it is used, because SendLoginSuccessEvent
        /// reads that field rather than taking a parameter.
        /// </summary>
        public static void EntryGame()
        {
            Logger.LogMsg("EntryLogic!!");
            CTSentry ctsData = new CTSentry();
            ctsData.Serverid = ServerData.GetInstance().currentServerId;
            // EntryStart is called on LocalUserData before the request goes out; the OK path later
            // calls EntrySucceed through UpdateEntryData.
            LocalUserData.GetInstance().EntryStart();
            UIUtil.BlockScreenForWaiting(true, EEvent_WaitingBlockState.eDelayCard);
            SocketClient.ShareInstance().SendMsg(ctsData,
                delegate(JsonObject jd)
                {
                    UIUtil.BlockScreenForWaiting(false, EEvent_WaitingBlockState.eDelayCard);
                    // The reply is assigned to the shared static field, so a second EntryGame
                    // reply would overwrite the one a pending timer is about to read.
                    entryStc = new STCentry();
                    entryStc.Parse(jd);

                    switch (entryStc.code)
                    {
                        // Both first-login codes raise the login event at once without loading any
                        // player data. SendLoginSuccessEvent uses the code to set the two flags
                        // that tell these cases apart.
                        case ErrorCode.SERVER_FIRST_LOGIN:
                        case ErrorCode.SERVER_FIRST_LOGIN_SKIP_TUTORIAL:
                            SendLoginSuccessEvent();
                            break;
                        // On OK the data load and the event are run through a timer created with a
                        // delay of 100, not inside the socket callback. The timer id is written to
                        // the static timerID through the out argument and then started.
                        case ErrorCode.OK:
                            {
                                timer = TimerFactory.GetInstance();
                                timer.Create(100, delegate
                                {
                                    UpdateEntryData(entryStc);
                                    SendLoginSuccessEvent(); // update data should be before this signal
                                }, out timerID, false);
                                timer.Start(timerID);
                            }
                            break;
                        default:
                            EventSystem.Instance().DispatchEvent("nethint", entryStc.code);
                            break;
                    }
                });
        }

        /// <summary>
        /// Builds the entry event from the static entryStc, so it must only run after EntryGame has
        /// assigned that field. IsShowSetNameFra is true only for SERVER_FIRST_LOGIN_SKIP_TUTORIAL,
        /// and serverFirstLogin is true only for SERVER_FIRST_LOGIN; for OK both are false.
        /// </summary>
        static void SendLoginSuccessEvent()
        {
            Event_EntryGame eventEntryGame = new Event_EntryGame();
            eventEntryGame.IsShowSetNameFra = (ErrorCode.SERVER_FIRST_LOGIN_SKIP_TUTORIAL == entryStc.code);
            eventEntryGame.serverFirstLogin = (ErrorCode.SERVER_FIRST_LOGIN == entryStc.code);
            IEventFactory.GetInstance().SendEvent(eventEntryGame);
        }

        /// <summary>
        /// Loads every part of a successful entry reply into the client stores. Many collections
        /// are cleared and then refilled from the reply, so calling this again after a reconnect
        /// replaces the data instead of appending to it. It finishes by calling ConnectGCM.
        /// </summary>
        public static void UpdateEntryData(STCentry stc)
        {
            LocalUserData.GetInstance().EntrySucceed();
            LocalUserData.GetInstance().ClearDynamicData();    // 有DIc的都循环clear掉

            LocalUserData.GetInstance().NetUpdate_PlayerInfo(stc.Info);
            LocalUserData.GetInstance().NetUpdata_Meta(stc.Meta, false);
            // GenNewPveStage runs right after AddPveStage so that it works on the freshly loaded
            // stages.
            LocalUserData.GetInstance().AddPveStage(stc.Pve_stage);
            LocalUserData.GetInstance().GenNewPveStage();
            LocalUserData.GetInstance().AddRoleData(stc.Card);
            LocalUserData.GetInstance().NetUpdatePlayerForm(stc.Form);
            LocalUserData.GetInstance().NetPvpstage(stc.Pvp_stage);
            // The foundation purchase flag is true only when the server sends exactly 1.
            WelfareAwardData.Inst().isAlreadyBuyFoun = (stc.Foundation == 1);
            LocalUserData.GetInstance().serverTime = stc.ServerTime;
            // ServerTime is kept both as the raw string and as a parsed int. int.Parse throws if
            // the string is not a whole number in int range, and that would stop the remaining
            // updates and the login event that follows this call.
            LocalUserData.GetInstance().realToServerTime = int.Parse(stc.ServerTime);
            // Calls SetBossData with -1 on every entry.
            LocalUserData.GetInstance().GameActInstance.SetBossData(-1);
            LocalUserData.GetInstance().MailEnqueue(stc.Mail);
            // The PVP history is cleared before the reply's entries are added, so nothing from an
            // earlier session is kept.
            LocalUserData.GetInstance().ClearPvpHistory();
            LocalUserData.GetInstance().AddPvpHistory(stc.Pvp_history);
            // The Clear/Add pairs here and below follow the same pattern: the old army, sign,
            // mission and daily mission data is dropped before the new data is loaded.
            LocalUserData.GetInstance().ClearArmyCardData();
            LocalUserData.GetInstance().AddArmyData(stc.Army);
			LocalUserData.GetInstance().AddRuneListData(stc.Rune);
            LocalUserData.GetInstance().mPlayerPackageData.UpdatePackage(stc.Player_pkg);
            LocalUserData.GetInstance().ClearSignData();
            LocalUserData.GetInstance().UpdateSignData(stc.Sign);
            LocalUserData.GetInstance().UpdateShopStatus(stc.Shop);
            LocalUserData.GetInstance().ClearMission();
            LocalUserData.GetInstance().AddMission(stc.Mission);
            LocalUserData.GetInstance().ClearDailyMission();
            LocalUserData.GetInstance().AddDailyMission(stc.Daily);
            LocalUserData.GetInstance().pvpRemainCount = stc.PvpCount;
            LocalUserData.GetInstance().RefresharenaRank(stc.ArenaInfo);
            LocalUserData.GetInstance().UpdateMapRewardData(stc.MapRewards);
            LocalUserData.GetInstance().UpdateFirstClickFeature(stc.Features);
            LocalUserData.GetInstance().GameActInstance.UpdateActStageTimes(stc.Activity_stage);
            LocalUserData.GetInstance().NetUpdateIsExChangeGiftOpen(stc.IsActivityCodeClosed);
            LocalUserData.GetInstance().UpdataPurchaseInfo(stc.Purchase);//讨海历
            LocalUserData.GetInstance().SetEnteyInfo(stc.EntryInfo);
            LocalUserData.GetInstance().SetGameConfig(stc.GameConfig);
            // Activity quests are cleared, then the activity settings are loaded before the quests
            // themselves.
            WelfareAwardData.Inst().ClearActivityQuest();
            WelfareAwardData.Inst().AddAcvitityData(stc.ActivitySettings);
            WelfareAwardData.Inst().AddActivityQuest(stc.Act_quest);
            UserBuyData.GetInstance().MonthHasDay = stc.MonthCardLeft;
            UserBuyData.GetInstance().WeekHasDay = stc.WeekCardLeft;
            LocalUserData.GetInstance().UpdateShopRefreshPrice(stc.ShopRefreshPrice);
            RouletteData.GetInstance().AddRoulette(stc.RouletteList);
            // The gold and gem free gacha counters are both set up from the same GachaInfo object.
            ResetFreeGoldGachaCount.GetInstance().InitData(stc.GachaInfo);
            ResetFreeGemGachaCount.GetInstance().InitData(stc.GachaInfo);
            LocalUserData.GetInstance().UpdateGachaBox(stc.GachaBox);
            LocalUserData.GetInstance().special_rewards_id = stc.ItemGiftID;
            //持续信息登录可为空
            try
            {
                // Any exception from these two glory updates is caught and logged as a warning, so
                // entry continues for accounts whose reply lacks this data.
                LocalUserData.GetInstance().GameActInstance.UpdateGloryIcon(stc.Meta.gloryMoney);
                LocalUserData.GetInstance().GameActInstance.UpdateDottStage(stc.Glory);
            }
            catch
            {
                Logger.LogWarning("Get Glory Info Error!  maybe the account is too old to play Dott!");
            }

            //大于七天持续运营活动
            LocalUserData.GetInstance().GameActInstance.UpdateActStageValid(stc.ValidActivity);
            LocalUserData.GetInstance().PurchaseMessage = stc.PurchaseMessage;
            // Push registration is started only after all entry data has been loaded.
            ConnectGCM();
        }

        /// <summary>
        /// Creates a character with the given name on the current server. PlayerName is sent as
        /// given, and Status gets a trimmed copy of the name. A null playerName would throw at Trim
        /// before any request is sent or the screen is blocked.
        /// </summary>
        public static void NewEntryGame(string playerName)
        {
            CTSnewEntry ctsData = new CTSnewEntry();
            ctsData.Serverid = ServerData.GetInstance().currentServerId;
            ctsData.PlayerName = playerName;
            //转码不用处理
            ctsData.Status = playerName.Trim();

            UIUtil.BlockScreenForWaiting(true, EEvent_WaitingBlockState.eDelayCard);

            SocketClient.ShareInstance().SendMsg(ctsData,
                delegate(JsonObject jd)
                {
                    UIUtil.BlockScreenForWaiting(false, EEvent_WaitingBlockState.eDelayCard);
                    STCnewEntry stcData = new STCnewEntry();
                    stcData.Parse(jd);
                    // On OK this loads a smaller set of fields than UpdateEntryData. It does not
                    // load PVP history, sign-up purchases, arena rank, map rewards, glory data,
                    // shop refresh price or the month and week cards. It runs inline without a
                    // timer.
                    if (stcData.code == ErrorCode.OK)
                    {
                        LocalUserData.GetInstance().EntrySucceed();
                        LocalUserData.GetInstance().ClearDynamicData();    // 有DIc的都循环clear掉
						LocalUserData.GetInstance().NetUpdate_PlayerInfo(stcData.Info);
                        LocalUserData.GetInstance().NetUpdata_Meta(stcData.Meta, false);
                        LocalUserData.GetInstance().AddPveStage(stcData.Pve_stage);
                        LocalUserData.GetInstance().GenNewPveStage();
                        LocalUserData.GetInstance().NetPvpstage(stcData.Pvp_stage);
                        LocalUserData.GetInstance().AddRoleData(stcData.Card);
                        LocalUserData.GetInstance().NetUpdatePlayerForm(stcData.Form);
                        LocalUserData.GetInstance().MailEnqueue(stcData.Mail);
                        LocalUserData.GetInstance().ClearArmyCardData();
                        LocalUserData.GetInstance().AddArmyData(stcData.Army);
						LocalUserData.GetInstance().AddRuneListData(stcData.Rune);
                        LocalUserData.GetInstance().mPlayerPackageData.UpdatePackage(stcData.Player_pkg);
                        LocalUserData.GetInstance().ClearSignData();
                        LocalUserData.GetInstance().UpdateSignData(stcData.Sign);
                        LocalUserData.GetInstance().UpdateShopStatus(stcData.Shop);
                        LocalUserData.GetInstance().ClearMission();
                        LocalUserData.GetInstance().AddMission(stcData.Mission);
                        LocalUserData.GetInstance().ClearDailyMission();
                        LocalUserData.GetInstance().AddDailyMission(stcData.Daily);
                        LocalUserData.GetInstance().pvpRemainCount = stcData.PvpCount;
                        LocalUserData.GetInstance().UpdateFirstClickFeature(stcData.Features);
                        LocalUserData.GetInstance().NetUpdateIsExChangeGiftOpen(stcData.IsActivityCodeClosed);
                        LocalUserData.GetInstance().SetEnteyInfo(stcData.EntryInfo);
                        LocalUserData.GetInstance().SetGameConfig(stcData.GameConfig);
                        WelfareAwardData.Inst().ClearActivityQuest();
                        WelfareAwardData.Inst().AddAcvitityData(stcData.ActivitySettings);
                        WelfareAwardData.Inst().AddActivityQuest(stcData.Act_quest);

                        ResetFreeGoldGachaCount.GetInstance().InitData(stcData.GachaInfo);
                        ResetFreeGemGachaCount.GetInstance().InitData(stcData.GachaInfo);
                        LocalUserData.GetInstance().UpdateGachaBox(stcData.GachaBox);
                        LocalUserData.GetInstance().serverTime = stcData.ServerTime;
                        LocalUserData.GetInstance().realToServerTime = int.Parse(stcData.ServerTime);
                        LocalUserData.GetInstance().GameActInstance.SetBossData(-1);
                        RouletteData.GetInstance().AddRoulette(stcData.RouletteList);

                        // 运营活动
                        LocalUserData.GetInstance().GameActInstance.UpdateActStageValid(stcData.ValidActivity);
                        LocalUserData.GetInstance().special_rewards_id = stcData.ItemGiftID;
                        LocalUserData.GetInstance().PurchaseMessage = stcData.PurchaseMessage;
                        
                        ConnectGCM();

                        // The event is built here instead of through SendLoginSuccessEvent,
                        // because entryStc is not set on this path. serverFirstLogin is false, and
                        // IsShowSetNameFra keeps its default value.
                        Event_EntryGame eventEntryGame = new Event_EntryGame();
                        eventEntryGame.serverFirstLogin = false;
                        IEventFactory.GetInstance().SendEvent(eventEntryGame);
                    }
                    else if (stcData.code == ErrorCode.SERVER_NOT_FIRST_LOGIN)
                    {
                        // If the server says the account already exists, the client falls back to
                        // a normal EntryGame, which sends its own request and raises its own
                        // event.
                        EntryGame();
                    }
                    else
                    {
                        EventSystem.Instance().DispatchEvent("nethint", stcData.code);
                    }
                });
        }
            
        /// <summary>
        /// Sends the push registration id to the server once per run. gcmSuccess is set right after
        /// the send, so later registration callbacks are ignored even if the id changes.
        /// </summary>
        static void SendRegistrationId(string providerName, string registrationId) 
        {
            if (!gcmSuccess)
            {
                CTSreviseAppPushID ctsData = new CTSreviseAppPushID();
                ctsData.AppID = registrationId;
                SocketClient.ShareInstance().SendMsg(ctsData);
                gcmSuccess = true;
            }
        }

        /// <summary>
        /// Subscribes SendRegistrationId to the notification manager, initializes the manager and
        /// sets the badge count to 0. Each call adds another subscription, but the gcmSuccess flag
        /// keeps the id from being uploaded more than once.
        /// </summary>
        static void ConnectGCM()
        {
            try
            {
                UTNotifications.Manager manager = UTNotifications.Manager.Instance;
                manager.OnSendRegistrationId += SendRegistrationId;
                bool success = manager.Initialize(true, 0, false);
                manager.SetBadge(0);
                Logger.LogMsg("GCM:" + success);
            }
            catch (Exception e)
            {
                // Any exception from the notification setup is logged as a warning and does not
                // block the login flow.
                Logger.LogWarning(e.ToString());
            }
        }

        /// <summary>
        /// This is the last entry reply. It is written by EntryGame and read by
        /// SendLoginSuccessEvent and by the delayed timer callback.
        /// </summary>
        static STCentry entryStc = null;
        /// <summary>
        /// This is the timer used to delay the OK entry handling. timerID is filled by Create
        /// through its out argument.
        /// </summary>
        static ITimer timer = null;
        static int timerID = -1;

        /// <summary>
        /// This becomes true once a push registration id has been sent, and nothing shown here
        /// resets it.
        /// </summary>
        static bool gcmSuccess = false;
    }
}
