/*
 * Implements IPlatform on top of the Payment SDK for the Japanese store. Login authorizes, then
 * signs a stored or newly fetched user id and reports the outcome as an Event_JPLogin status.
 * Purchase chains several steps: confirm and restore unfinished orders, check age, run
 * QueryProductList and QueryOrder, then either submit at once or go to MinorLimitCB or MinorCB.
 * PaymentData holds the shared state along that chain: Purchase writes Product_id, MinorCB writes
 * Order, and Submit reads both. Logout and ClearUserDataAfterDataTranform wipe local login data,
 * reset authorization and send an eLogin event to restart entry.
 */
using UnityEngine;
using System;
using QuaviNex;
using System.Collections.Generic;
using Welvavex.Logic.UData;

/// <summary>
/// Platform_JP 简介：
/// 与JP支付SDK的接口实现
/// </summary>
namespace ZensaRix.Platform.JP
{
    /// <summary>
    /// Bridge to the QuaviNex Payment service for the Japanese store: sign-in, purchase flow
    /// with age checks and minor spending limits, balance and history queries, logout and re-entry.
    /// </summary>
    public class Platform_JP : ZensaRix.Plat.IPlatform
    {
        /// <summary>
        /// Each server has a paired app id and security code; Start only ever passes the ORIGIN
        /// pair to Payment.initialize.
        /// </summary>
        public const string APP_ID_DEV = "YOUR_DEV_APP_ID";         //sb开发（NEW）服
        public const string APP_SECURITY_CODE_DEV = "YOUR_DEV_APP_SECURITY_CODE";
        public const string APP_ID_QA = "YOUR_QA_APP_ID";            //sb测试服
        public const string APP_SECURITY_CODE_QA = "YOUR_QA_APP_SECURITY_CODE";
        public const string APP_ID_ORIGIN = "YOUR_ORIGIN_APP_ID";          //JP正式服          （NEW）
        public const string APP_SECURITY_CODE_ORIGIN = "YOUR_ORIGIN_APP_SECURITY_CODE";

        /// <summary>
        /// Holds the DEV id until Start runs and the ORIGIN id afterwards, so code that reads it
        /// before Start sees the DEV value.
        /// </summary>
        public static string APP_ID = APP_ID_DEV;

        public void Start()
        {
            // isTestUser is added only when stageUser is 1; storeType is always google.
            Dictionary<string, string> parameterName_parameterValue = new Dictionary<string, string>();
            //Stage 日版Test服
            if (LocalUserData.GetInstance().stageUser == 1)
            {
                parameterName_parameterValue.Add("isTestUser", "true");
            }
            parameterName_parameterValue.Add("storeType", "google");
            Payment.initialize(APP_ID_ORIGIN, APP_SECURITY_CODE_ORIGIN, parameterName_parameterValue);

            // Keeps APP_ID in step with the id that was actually passed to initialize.
            APP_ID = APP_ID_ORIGIN;
        }

        public void Shutdown()
        {

        }

        //登陆
        public void Login(ZensaRix.Event.Bool_EventDataBase cb)
        {
            // Status values sent to cb: 1 when a new user id was fetched, 2 when the stored id was
            // reused, 3 when fetching the id failed, and 4 when authorize failed. Every path
            // checks cb for null before calling it.
            Payment.authorize(string.Empty, () =>
            {
                bool ret = Payment.isAuthorized();
                // If authorize succeeds but isAuthorized returns false, no event is built and cb
                // is never called.
                if (ret)
                {
                    string temp_id = Welvavex.Logic.UData.LocalUserData.GetInstance().GetUserID();
                    // A null or empty stored id means the id must be fetched from the SDK before
                    // it can be signed.
                    if (temp_id == null || temp_id.Equals(string.Empty))
                    {
                        // On success the SDK's user id and app id are stored and the event reports
                        // status 1. On failure the event reports status 3 with no uid or
                        // signature.
                        Payment.queryXUserIdWithRetry((Xuid response) =>
                        {
                            string uId = response.getXuid();
                            string app_id = response.getXAppId();
                            // Storing the id here makes later Login calls take the status 2 branch
                            // and makes IsRegister return true.
                            Welvavex.Logic.UData.LocalUserData.GetInstance().SetUserID(uId);
                            Welvavex.Logic.UData.LocalUserData.GetInstance().SetAppID(app_id);

                            // The signature is computed over the uid and travels with it in the
                            // event.
                            string signature = Payment.sign(uId);

                            Welvavex.Logic.Util.Event_JPLogin e = new Welvavex.Logic.Util.Event_JPLogin();
                            e.uid = uId;
                            e.signed = signature;
                            e.status = 1;//Success
                            if (cb != null)
                                cb(e);
                        },
                    (int code, string error) =>
                    {
                        NetError(code);
                        Welvavex.Logic.Util.Event_JPLogin e = new Welvavex.Logic.Util.Event_JPLogin();
                        e.status = 3;//Fail
                        if (cb != null)
                            cb(e);
                    },
                    3);
                    }
                    else
                    {
                        // With a stored id no id query is made; the stored id is signed directly.
                        string signature = Payment.sign(temp_id);

                        Welvavex.Logic.Util.Event_JPLogin e = new Welvavex.Logic.Util.Event_JPLogin();
                        e.uid = temp_id;
                        e.signed = signature;
                        e.status = 2;//Repeat
                        if (cb != null)
                            cb(e);
                    }
                }
            },
            (int code, string error) =>
            {
                // NetError reacts only to code 1000, so other codes reach the checks below without
                // a message from it.
                NetError(code);
                if (code == 14)
                {
                    //pass
                }

                // For code 20, the user sees a message, the current user id (or NULL) is logged,
                // and local data is cleared with an eLogin event sent. All of this happens before
                // cb receives status 4.
                if (code == 20)
                {
                    Welvavex.Logic.UI.Frame.MessageBox.Show(ZensaRix.MLan.MLangMgr.Inst().GetText(910749), Welvavex.Logic.UI.Frame.EMsgBoxType.eFlashTips);
                    ZensaRix.Util.LoggerFactory.GetInstance().LogMsg("SDK error 20!!!UserID : " + (Welvavex.Logic.UData.LocalUserData.GetInstance().GetUserID() != null ? Welvavex.Logic.UData.LocalUserData.GetInstance().GetUserID() : "NULL"));
                    ClearUserDataAfterDataTranform();
                }
                // Every authorize failure, code 20 included, ends with status 4 and no uid.
                Welvavex.Logic.Util.Event_JPLogin e = new Welvavex.Logic.Util.Event_JPLogin();
                e.status = 4;//fail
                if (cb != null)
                    cb(e);
            }
            );
        }
        public void RegisterLogoutCB(ZensaRix.Util.Void_Void cb)
        {
			
        }
        public string GetCodeName()
        {
            return string.Empty;
        }

        public string GetPlatformResource(int resType)
        {
            return string.Empty;
        }
        public void PaymentRequest(ZensaRix.Event.EventDataBase requestData, ZensaRix.Event.Void_EventDataBase responseCB)
        {

        }
        public void RequestProductData(List<ZensaRix.Plat.Product> products, ZensaRix.Plat.RequestProductCB responseCB)
        {

        }

        /// <summary>
        /// Fills in the OS, the device and the push client id, and takes the platform name from
        /// GetPlatformName, so the login request always reports Google.
        /// </summary>
        public ZensaRix.NetWork.CTSloginAccount GetLoginAccountData()
        {
            ZensaRix.NetWork.CTSloginAccount cts = new ZensaRix.NetWork.CTSloginAccount();
            cts.Os = Device.OS;
            cts.Device = Device.device;
            cts.Platform = GetPlatformName();
            cts.Device.clientID = Welvavex.Logic.UData.LocalUserData.GetInstance().clientIdPush;
            return cts;
        }

        public string GetPlatformName()
        {
            return "Google";
        }

        public ZensaRix.Event.EventDataBase GetBuySendData(int amount, string orderID, int iorderID, string title, int areaId, int goodsid)
        {
            return null;
        }

        public bool Is3rdParty()
        {
            return true;
        }

        /// <summary>
        /// Local state is cleared only after the server answers OK. Any other code is dispatched as
        /// a nethint event, and local login data stays as it was.
        /// </summary>
        public void Logout()
        {
            ZensaRix.NetWork.SocketClient.ShareInstance().SendMsg(new ZensaRix.NetWork.CTSlogout(),
                       (SimpleJson.JsonObject jd) =>
                       {
                           ZensaRix.NetWork.STClogout stc_logout = new ZensaRix.NetWork.STClogout();
                           stc_logout.Parse(jd);

                           if (stc_logout.code == ZensaRix.NetWork.ErrorCode.OK)
                           {
                               LogoutNClearNReentry();
                           }
                           else
                           {
                               // The nethint event carries the server's error code as its
                               // argument.
                               ZensaRix.Event.EventSystem.Instance().DispatchEvent("nethint", stc_logout.code);
                           }
                       });
        }

        /// <summary>
        /// Re-enters at once without asking the user, unlike Logout, which waits for the OK button.
        /// </summary>
        public void ClearUserDataAfterDataTranform()
        {
            ClearNReentry();
        }

        /// <summary>
        /// Runs in this order: clear the local user and token, reset SDK authorization, then reset
        /// the login stage to normal entry and send eLogin. The restart therefore comes only after
        /// the local login data has been removed.
        /// </summary>
        private void ClearNReentry()
        {
            LocalUserData.GetInstance().UserLogOut();
            LocalUserData.GetInstance().RemoveLocalToken();
            Payment.resetAuthorization();

            Welvavex.Logic.Stage.StageLogin.GetInstance().ResetEntryData(Welvavex.Logic.Stage.StageLogin.EntryState.eNormalEntery);
            ZensaRix.Event.EventDataBase evt = new ZensaRix.Event.EventDataBase(((int)(Welvavex.Logic.Util.EEventType.eLogin)));
            ZensaRix.Event.IEventFactory.GetInstance().SendEvent(evt);
        }

        private void LogoutNClearNReentry()
        {
            LocalUserData.GetInstance().UserLogOut();
            LocalUserData.GetInstance().RemoveLocalToken();
            Payment.resetAuthorization();

            // Re-entry is deferred to OnReEntry, which runs when the user presses OK on the
            // message box.
            Welvavex.Logic.UI.Frame.MessageBox.Show(ZensaRix.MLan.MLangMgr.Inst().GetText(910916), Welvavex.Logic.UI.Frame.EMsgBoxType.eOkBtn,
                  OnReEntry, null);
        }

        /// <summary>
        /// Performs the same restart as the tail of ClearNReentry: normal entry state first, then
        /// an eLogin event.
        /// </summary>
        private void OnReEntry()
        {
            Welvavex.Logic.Stage.StageLogin.GetInstance().ResetEntryData(Welvavex.Logic.Stage.StageLogin.EntryState.eNormalEntery);
            ZensaRix.Event.EventDataBase evt = new ZensaRix.Event.EventDataBase(((int)(Welvavex.Logic.Util.EEventType.eLogin)));
            ZensaRix.Event.IEventFactory.GetInstance().SendEvent(evt);
        }

        /// <summary>
        /// 查询商品列表
        /// </summary>
        public void QueryProductList(ZensaRix.Event.Void_EventDataBase success_CB, ZensaRix.Event.Void_EventDataBase fail_CB)
        {
            // success_CB always receives null, so callers learn only that the query succeeded, not
            // the product data.
            Payment.queryProductList(
                    (ProductList list) =>
                    {
                        int productCount = list.getProductCount();
                        for (int i = 0; i < productCount; i++)
                        {
                            Product product = list.getProduct(i);
                            double price = product.getPrice();
                        }
                        if (success_CB != null)
                            success_CB(null);
                    },
                    (int code, string error) =>
                    {
                        NetError(code);

                        // The failure message is the localized text followed by the code and the
                        // SDK error string; fail_CB also receives null.
                        Welvavex.Logic.UI.Frame.MessageBox.Show(ZensaRix.MLan.MLangMgr.Inst().GetText(910744) +
                            code.ToString() + "Error : " + error, Welvavex.Logic.UI.Frame.EMsgBoxType.eTips);

                        if (fail_CB != null)
                            fail_CB(null);
                    });
        }

        /// <summary>
        /// 查询购物订单
        /// </summary>
        public void QueryOrder(string productId, ZensaRix.Event.Void_EventDataBase A, ZensaRix.Event.Void_EventDataBase B, ZensaRix.Event.Void_EventDataBase C)
        {
            // The SDK answers through one of three callbacks: an Order to submit now, an error, or
            // an Order handed to C. A fires before the submit starts, not after it succeeds.
            Payment.queryOrder(productId,
                (Order order) =>
                {
                    if (A != null)
                        A(null);

                    Payment.submit(order,
                        () =>
                        {
                            // A successful submit clears the wait block and reports the product id
                            // to every tracker in the shared advertising group.
                            Welvavex.Logic.UI.UIUtil.BlockScreenForWaiting(false, Welvavex.Logic.Util.EEvent_WaitingBlockState.eDelayCard);
                            //广告
                            ZensaRix.Ad.AdvertiseFactory.GetInstance().SendMessage(productId);
                        },
                        (int code, string error) =>
                        {
                            Welvavex.Logic.UI.UIUtil.BlockScreenForWaiting(false, Welvavex.Logic.Util.EEvent_WaitingBlockState.eDelayCard);
                            // Code 17100 gets its own message; NetError still runs afterwards for
                            // every code.
                            if (code == 17100)
                            {
                                Welvavex.Logic.UI.Frame.MessageBox.Show(ZensaRix.MLan.MLangMgr.Inst().GetText(910783), Welvavex.Logic.UI.Frame.EMsgBoxType.eTips);
                            }
                            NetError(code);
                        });
                },
                (int code, string error) =>
                {
                    NetError(code);
                    // Any code other than 16002 shows the error text and clears the wait block
                    // here. Code 16002 goes to B, which in the Purchase chain is MinorLimitCB and
                    // clears the block itself.
                    if (code != 16002)
                    {
                        Welvavex.Logic.UI.Frame.MessageBox.Show(ZensaRix.MLan.MLangMgr.Inst().GetText(910744) +
                              code.ToString() + "Error : " + error, Welvavex.Logic.UI.Frame.EMsgBoxType.eTips);

                        Welvavex.Logic.UI.UIUtil.BlockScreenForWaiting(false, Welvavex.Logic.Util.EEvent_WaitingBlockState.eDelayCard);
                    }
                    else if (code == 16006)//唯一性
                    {
                        Welvavex.Logic.UI.Frame.MessageBox.Show(ZensaRix.MLan.MLangMgr.Inst().GetText(910928), Welvavex.Logic.UI.Frame.EMsgBoxType.eTips);
                    }
                    else
                    {
                        if (B != null)
                            B(null);
                    }
                },
                (Order order) =>
                {
                    // The order is wrapped for C; in the Purchase chain, MinorCB stores it in
                    // PaymentData so that a later Submit call can send it.
                    Welvavex.Logic.Util.Event_OrderData e = new Welvavex.Logic.Util.Event_OrderData();
                    e.order_data = order;
                    if (C != null)
                        C(e);
                });
        }

        /// <summary>
        /// 确认购物
        /// </summary>
        public void Submit(ZensaRix.Event.Void_EventDataBase success_CB, ZensaRix.Event.Void_EventDataBase fail_CB)
        {
            // Precondition: PaymentData.Order must already hold the order, which MinorCB sets in
            // the purchase chain. The product id used for ad reporting also comes from
            // PaymentData, where Purchase set it.
            Order order = ZensaRix.Plat.PaymentData.GetInstance().Order;
            Payment.submit(order,
                () =>
                {
                    // Ad reporting happens only when success_CB is non-null, and only after
                    // success_CB returns.
                    if (success_CB != null)
                    {
                        success_CB(null);

                        ZensaRix.Ad.AdvertiseFactory.GetInstance().SendMessage(ZensaRix.Plat.PaymentData.GetInstance().Product_id);
                    }
                },
                (int code, string error) =>
                {
                    // On failure the message comes first, then fail_CB, then NetError, which adds
                    // a second message only for code 1000.
                    Welvavex.Logic.UI.Frame.MessageBox.Show(ZensaRix.MLan.MLangMgr.Inst().GetText(910773), Welvavex.Logic.UI.Frame.EMsgBoxType.eTips);
                    if (fail_CB != null)
                        fail_CB(null);

                    NetError(code);
                });
        }

        /// <summary>
        /// 查询点数
        /// </summary>
        public void QueryBalance(ZensaRix.Event.Void_EventDataBase success_CB, ZensaRix.Event.Void_EventDataBase fail_CB, int days)
        {
            // charge, free and total go straight into Event_BalanceData. days is passed through
            // unchanged, and calls through IPlatform that omit it send 0.
            Payment.queryBalance((Balance balance) =>
            {
                int charge = balance.getCharge();
                int free = balance.getFree();
                int total = balance.getTotal();

                Welvavex.Logic.Util.Event_BalanceData e_balacneData = new Welvavex.Logic.Util.Event_BalanceData(charge, free, total);
                if (success_CB != null)
                    success_CB(e_balacneData);
            },
                (int code, string error) =>
                {
                    NetError(code);
                    if (fail_CB != null)
                        fail_CB(null);
                }, days);
        }
        /// <summary>
        /// 查询ログ
        /// </summary>
        public void QueryTransactionHistory(ZensaRix.Event.Void_EventDataBase success_CB, ZensaRix.Event.Void_EventDataBase fail_CB, int _offset, int _limit)
        {
            // The paging values in the event come from the response, not from _offset and _limit.
            // Each Transaction's fields are copied into a new TransactionData, in the order the
            // response gives them.
            Payment.queryTransactionHistory((TransactionHistory history) =>
            {
                bool hasMore = history.hasMore();
                int offset0 = history.getOffset();
                int limit = history.getLimit();
                Transaction[] transactions = history.getTransactions();
                Welvavex.Logic.Util.Event_TransactionData e_transaction = new Welvavex.Logic.Util.Event_TransactionData();
                e_transaction.data_more = hasMore;
                e_transaction.data_offset = offset0;
                e_transaction.data_limit = limit;
                // The list is emptied before filling, so the event carries only this page's
                // transactions.
                e_transaction.List.Clear();

                for (int i = 0; i < transactions.Length; i++)
                {
                    int type = transactions[i].getType();
                    string date = transactions[i].getDate();
                    string reason = transactions[i].getReason();
                    int charge = transactions[i].getCharge();
                    int free = transactions[i].getFree();
                    double price = transactions[i].getPrice();
                    string expireChargeDate = transactions[i].getExpireChargeDate();
                    string expireFreeDate = transactions[i].getExpireFreeDate();

                    Welvavex.Logic.Util.TransactionData data = new Welvavex.Logic.Util.TransactionData();
                    data.type = type;
                    data.date = date;
                    data.reason = reason;
                    data.charge = charge;
                    data.free = free;
                    data.price = price;
                    data.expireChargeDate = expireChargeDate;
                    data.expireFreeDate = expireFreeDate;

                    e_transaction.List.Add(data);
                }
                if (success_CB != null)
                    success_CB(e_transaction);
            },
                (int code, string error) =>
                {
                    NetError(code);
                    if (fail_CB != null)
                        fail_CB(null);
                }, _offset, _limit);
        }

        public bool IsRegister()
        {
            // Uses the same null-or-empty user id test as Login, so it is true exactly when Login
            // would reuse the stored id.
            string temp_id = Welvavex.Logic.UData.LocalUserData.GetInstance().GetUserID();
            if (temp_id == null || temp_id.Equals(string.Empty))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 登録 12歳未満の場合はtrue、12歳以上の場合はfalse
        /// </summary>
        public void RegisterAge(bool isMinor, string birthday, ZensaRix.Event.Void_EventDataBase success_CB, ZensaRix.Event.Void_EventDataBase fail_CB)
        {
            // Both callbacks receive null; on failure only NetError and fail_CB run.
            Payment.registerAge(isMinor, birthday,
                () =>
                {
                    if (success_CB != null)
                        success_CB(null);
                },
                (int code, string error) =>
                {
                    NetError(code);
                    if (fail_CB != null)
                        fail_CB(null);
                });
        }

        /// <summary>
        /// 年齢認証要求
        /// </summary>
        public void VerifyAge(ZensaRix.Event.Void_EventDataBase success_CB, ZensaRix.Event.Void_EventDataBase fail_CB)
        {
            // The age group, birthday and limit are copied into Event_AgeData for success_CB;
            // fail_CB receives null.
            Payment.verifyAge((AgeVerification response) =>
            {
                int group = response.getGroup();
                string birthday = response.getBirthday();
                double limit = response.getLimit();

                Welvavex.Logic.Util.Event_AgeData age_data = new Welvavex.Logic.Util.Event_AgeData();
                age_data.age_group = group;
                age_data.birthday = birthday;
                age_data.limit = limit;

                if (success_CB != null)
                    success_CB(age_data);
            },
                (int code, string error) =>
                {
                    NetError(code);
                    if (fail_CB != null)
                        fail_CB(null);
                });
        }

        /// <summary>
        /// 確定購入トランザクション要求
        /// iapの購入後の確認処理、未完了の購入がある場合は何かを実行するとき前にリストア可能
        /// </summary>
        public void ConfirmPurchaseTransaction(ZensaRix.Event.Void_EventDataBase confirm_s_n_CB,
            ZensaRix.Event.Void_EventDataBase confirm_f_CB, ZensaRix.Event.Void_EventDataBase restore_s_CB, ZensaRix.Event.Void_EventDataBase restore_f_CB)
        {

            // The wait block is switched on first, and every outcome below switches it off before
            // its callback. confirm_s_n_CB runs when nothing is unfinished, restore_s_CB or
            // restore_f_CB after a restore attempt, and confirm_f_CB when the confirm call itself
            // fails.
            Welvavex.Logic.UI.UIUtil.BlockScreenForWaiting(true, Welvavex.Logic.Util.EEvent_WaitingBlockState.eDelayCard);

            Payment.confirmPurchaseTransaction((bool hasUnfinishedOrder) =>
            {
                if (hasUnfinishedOrder)
                {
                    Payment.restoreOrder(
                    () =>
                    {
                        Welvavex.Logic.UI.UIUtil.BlockScreenForWaiting(false, Welvavex.Logic.Util.EEvent_WaitingBlockState.eDelayCard);
                        if (restore_s_CB != null)
                            restore_s_CB(null);
                    },
                    (int code, string error) =>
                    {
                        Welvavex.Logic.UI.Frame.MessageBox.Show(ZensaRix.MLan.MLangMgr.Inst().GetText(910744) +
                            code.ToString() + "Error : " + error, Welvavex.Logic.UI.Frame.EMsgBoxType.eTips);

                        Welvavex.Logic.UI.UIUtil.BlockScreenForWaiting(false, Welvavex.Logic.Util.EEvent_WaitingBlockState.eDelayCard);
                        if (restore_f_CB != null)
                            restore_f_CB(null);
                    });
                }
                else
                {
                    Welvavex.Logic.UI.UIUtil.BlockScreenForWaiting(false, Welvavex.Logic.Util.EEvent_WaitingBlockState.eDelayCard);
                    if (confirm_s_n_CB != null)
                        confirm_s_n_CB(null);
                }
            },
                (int code, string error) =>
            {
                Welvavex.Logic.UI.UIUtil.BlockScreenForWaiting(false, Welvavex.Logic.Util.EEvent_WaitingBlockState.eDelayCard);

                Welvavex.Logic.UI.Frame.MessageBox.Show(ZensaRix.MLan.MLangMgr.Inst().GetText(910784), Welvavex.Logic.UI.Frame.EMsgBoxType.eTips);

                if (confirm_f_CB != null)
                    confirm_f_CB(null);
            });
        }

        public void Purchase(string product_id)
        {
            // Product_id must be stored first, because QueryProductListSuccess and Submit read it
            // back from PaymentData later in the chain.
            ZensaRix.Plat.PaymentData.GetInstance().Product_id = product_id;
            // This method never switches the wait block on; it only switches it off on the paths
            // below. The restored branch and the nothing-unfinished branch then run the same age
            // check.
            Payment.confirmPurchaseTransaction((bool hasUnfinishedOrder) =>
            {
                if (hasUnfinishedOrder)
                {
                    Payment.restoreOrder(
                        () =>
                        {
                            // An unknown age group stops the purchase here and opens the age frame
                            // in its AGE mode. If the frame can't be found, the method returns
                            // after only clearing the wait block.
                            if (ZensaRix.Plat.PaymentData.GetInstance().Age_group == (int)Age_JP._EAGE_JP_UNKNOW)
                            {
                                Welvavex.Logic.UI.UIUtil.BlockScreenForWaiting(false, Welvavex.Logic.Util.EEvent_WaitingBlockState.eDelayCard);
                                Welvavex.Logic.UI.Frame.AgeJPFrame age_jp = (Welvavex.Logic.UI.Frame.AgeJPFrame)ZensaRix.UI.GUIFrameMgrFactory.GetInstance().GetFrame((int)ZensaRix.UI.GUIFrameID.eAgeJPFrame);
                                if (age_jp == null)
                                    return;
                                age_jp.ui_type = (int)Welvavex.Logic.UI.EUI_Age_Confirm_Jp._EUI_AGE_CONFIRM_JP_AGE;
                                ZensaRix.UI.GUIFrameMgrFactory.GetInstance().Active((int)ZensaRix.UI.GUIFrameID.eAgeJPFrame, null);
                            }
                            else
                            {
                                // A known age group continues to QueryProductList, whose success
                                // handler calls QueryOrder for the stored product id.
                                QueryProductList(new ZensaRix.Event.Void_EventDataBase(QueryProductListSuccess), new ZensaRix.Event.Void_EventDataBase(QueryProductListFail));
                            }
                        },
            (int code, string error) =>
            {
                // A failed restore shows the error and ends the purchase without querying
                // products.
                Welvavex.Logic.UI.UIUtil.BlockScreenForWaiting(false, Welvavex.Logic.Util.EEvent_WaitingBlockState.eDelayCard);
                Welvavex.Logic.UI.Frame.MessageBox.Show(ZensaRix.MLan.MLangMgr.Inst().GetText(910744) +
                      code.ToString() + "Error : " + error, Welvavex.Logic.UI.Frame.EMsgBoxType.eTips);
            });
                }
                else
                {
                    // Runs the same age check as the restored branch above, directly, when nothing
                    // was left unfinished.
                    if (ZensaRix.Plat.PaymentData.GetInstance().Age_group == (int)Age_JP._EAGE_JP_UNKNOW)
                    {
                        Welvavex.Logic.UI.UIUtil.BlockScreenForWaiting(false, Welvavex.Logic.Util.EEvent_WaitingBlockState.eDelayCard);
                        Welvavex.Logic.UI.Frame.AgeJPFrame age_jp = (Welvavex.Logic.UI.Frame.AgeJPFrame)ZensaRix.UI.GUIFrameMgrFactory.GetInstance().GetFrame((int)ZensaRix.UI.GUIFrameID.eAgeJPFrame);
                        if (age_jp == null)
                            return;
                        age_jp.ui_type = (int)Welvavex.Logic.UI.EUI_Age_Confirm_Jp._EUI_AGE_CONFIRM_JP_AGE;
                        ZensaRix.UI.GUIFrameMgrFactory.GetInstance().Active((int)ZensaRix.UI.GUIFrameID.eAgeJPFrame, null);
                    }
                    else
                    {
                        QueryProductList(new ZensaRix.Event.Void_EventDataBase(QueryProductListSuccess), new ZensaRix.Event.Void_EventDataBase(QueryProductListFail));
                    }
                }
            },
            (int code, string error) =>
            {
                // A failed confirm ends the purchase with a message; no restore or product query
                // runs.
                Welvavex.Logic.UI.UIUtil.BlockScreenForWaiting(false, Welvavex.Logic.Util.EEvent_WaitingBlockState.eDelayCard);

                Welvavex.Logic.UI.Frame.MessageBox.Show(ZensaRix.MLan.MLangMgr.Inst().GetText(910784), Welvavex.Logic.UI.Frame.EMsgBoxType.eTips);
            });
        }
        /// <summary>
        /// The query result in data is ignored. A is a no-op, B shows the minor spending limit
        /// frame, and C stores the order and opens the age frame in MINOR mode.
        /// </summary>
        private void QueryProductListSuccess(ZensaRix.Event.EventDataBase data)
        {
            string product_id = ZensaRix.Plat.PaymentData.GetInstance().Product_id;
            QueryOrder(product_id, 
                new ZensaRix.Event.Void_EventDataBase(QueryOrderSucess),
                new ZensaRix.Event.Void_EventDataBase(MinorLimitCB),
                new ZensaRix.Event.Void_EventDataBase(MinorCB));
        }
        /// <summary>
        /// QueryProductList has already shown the error message, so only the wait block is cleared
        /// here.
        /// </summary>
        private void QueryProductListFail(ZensaRix.Event.EventDataBase data)
        {
            Welvavex.Logic.UI.UIUtil.BlockScreenForWaiting(false, Welvavex.Logic.Util.EEvent_WaitingBlockState.eDelayCard);
        }
        /// <summary>
        /// QueryOrder calls this just before it submits the order. The submit callbacks handle the
        /// wait block and ad reporting, so nothing is needed here.
        /// </summary>
        private void QueryOrderSucess(ZensaRix.Event.EventDataBase data)
        {
        }
        /// <summary>
        /// Reached on QueryOrder error 16002; clears the wait block and opens the buy limit frame
        /// in MINOR_LIMIT mode.
        /// </summary>
        private void MinorLimitCB(ZensaRix.Event.EventDataBase data)
        {
            Welvavex.Logic.UI.UIUtil.BlockScreenForWaiting(false, Welvavex.Logic.Util.EEvent_WaitingBlockState.eDelayCard);
            Welvavex.Logic.UI.Frame.BuyLimitJPFrame age_jp = (Welvavex.Logic.UI.Frame.BuyLimitJPFrame)ZensaRix.UI.GUIFrameMgrFactory.GetInstance().GetFrame((int)ZensaRix.UI.GUIFrameID.eBuyLimitJPFrame);
            age_jp.ui_type = (int)Welvavex.Logic.UI.EUI_BuyLimit_Jp._EUI_BUYLIMIT_JP_MINOR_LIMIT;
            ZensaRix.UI.GUIFrameMgrFactory.GetInstance().Active((int)ZensaRix.UI.GUIFrameID.eBuyLimitJPFrame, null);
        }
        private void MinorCB(ZensaRix.Event.EventDataBase data)
        {
            Welvavex.Logic.UI.UIUtil.BlockScreenForWaiting(false, Welvavex.Logic.Util.EEvent_WaitingBlockState.eDelayCard);
            // The cast holds because QueryOrder always passes an Event_OrderData to C; any other
            // type would throw InvalidCastException.
            Welvavex.Logic.Util.Event_OrderData ed = (Welvavex.Logic.Util.Event_OrderData)data;
            ZensaRix.Plat.PaymentData.GetInstance().Order = ed.order_data;

            Welvavex.Logic.UI.Frame.AgeJPFrame age_jp = (Welvavex.Logic.UI.Frame.AgeJPFrame)ZensaRix.UI.GUIFrameMgrFactory.GetInstance().GetFrame((int)ZensaRix.UI.GUIFrameID.eAgeJPFrame); ;
            // Uses the MINOR mode of the age frame, which differs from the AGE mode Purchase uses
            // when the age group is unknown.
            age_jp.ui_type = (int)Welvavex.Logic.UI.EUI_Age_Confirm_Jp._EUI_AGE_CONFIRM_JP_MINOR;
            ZensaRix.UI.GUIFrameMgrFactory.GetInstance().Active((int)ZensaRix.UI.GUIFrameID.eAgeJPFrame, null);
        }

        /// <summary>
        /// Only code 1000 shows the network error text; every other code is ignored here, leaving
        /// callers to show their own messages.
        /// </summary>
        private void NetError(int code)
        {
            if (code == 1000)
            {
                Welvavex.Logic.UI.Frame.MessageBox.Show(ZensaRix.MLan.MLangMgr.Inst().GetText((int)Welvavex.Logic.UI.EPlatform_Jp_Text.eJP_Network_Error), Welvavex.Logic.UI.Frame.EMsgBoxType.eTips);
            }
        }
    }
}
