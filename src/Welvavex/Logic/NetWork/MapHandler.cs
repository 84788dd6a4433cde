/*
 * Wraps the map and PVP stage requests. Each method builds a CTS request, sends it through the
 * shared SocketClient, and handles the reply in a delegate. On ErrorCode.OK the delegate updates
 * LocalUserData, BattleData or sweep data and raises an event. Any other code is sent to
 * "nethint", sometimes after error parameters are registered with ErrMgrFact for the hint to use.
 * Most calls block the screen while they wait and unblock it first in the reply handler.
 * QuickStage does not block the screen. OnDetermineBuyPVPTimesYes is also used as the buy action
 * offered after a failed PvpStart.
 */
using System;
using Welvavex.Logic.NetWork;
using ZensaRix.NetWork;
using Welvavex.Logic.UData;
using SimpleJson;
using ZensaRix.Event;
using ZensaRix.MLan;
using Welvavex.Logic.Util;
using Welvavex.Logic.UI;
using Welvavex.Logic.UI.Frame;
using ZensaRix.Time;
using ZensaRix.Util;

namespace Welvavex.Logic.NetWork
{
    public class MapHandler
    {
        /// <summary>
        /// Collects the outcome of a PVP stage. The map and stage ids come from the stage's
        /// pvpStageListData, and the quantity comes from Formula_cs.GetPvpStageCanBeRaid for the
        /// same stage.
        /// </summary>
        public static void GatherStage(StageListData stageListData)
        {
            UIUtil.BlockScreenForWaiting(true, EEvent_WaitingBlockState.eDelayCard);
            CTSgatherStage ctsData = new CTSgatherStage();

            ctsData.MapID = stageListData.pvpStageListData.map_id;
            ctsData.StageID = stageListData.pvpStageListData.stage_id;
            ctsData.Quantity = Formula_cs.GetPvpStageCanBeRaid(stageListData);

            SocketClient.ShareInstance().SendMsg(ctsData,
                                                delegate(JsonObject jo)
                                                {
                                                    UIUtil.BlockScreenForWaiting(false,
                                                                                EEvent_WaitingBlockState.eDelayCard);
                                                    STCgatherStage stcData = new STCgatherStage();
                                                    stcData.Parse(jo);
                                                    if (stcData.code == ErrorCode.OK)
                                                    {
                                                        // The local PVP outcome is reset only after the
                                                        // server accepts the gather.
                                                        // Event_PvpStageDataChanged then lets listeners
                                                        // refresh.
                                                        stageListData.ResetPvpOutcome();
                                                        IEventFactory.GetInstance().SendEvent(new Event_PvpStageDataChanged());
                                                    }
                                                    else
                                                    {
                                                        EventSystem.Instance().DispatchEvent("nethint", stcData.code);
                                                    }
                                                });
        }

        /// <summary>
        /// Starts a PVP fight on a map stage and loads the opponent before the "battle" event is
        /// dispatched.
        /// </summary>
        public static void PvpStart(int mapId, int stageId, Void_Void endCb = null)
        {
            UIUtil.BlockScreenForWaiting(true, EEvent_WaitingBlockState.eDelayCard);
            CTSpvpStart ctsData = new CTSpvpStart();
            ctsData.MapID = mapId;
            ctsData.StageID = stageId;

            SocketClient.ShareInstance().SendMsg(ctsData,
                            delegate(JsonObject jd)
                            {
                                UIUtil.BlockScreenForWaiting(false, EEvent_WaitingBlockState.eDelayCard);
                                STCpvpStart pvpStart = new STCpvpStart();
                                pvpStart.Parse(jd);
                                Logger.LogMsg("pvp start " + jd.ToString());
                                if (pvpStart.code == ErrorCode.OK)
                                {
                                    // Earlier opponent data is cleared before either branch loads
                                    // the new one.
                                    LocalUserData.GetInstance().ClearPvpInfo();
                                    // A non-empty NpcForm means the opponent is an NPC and only
                                    // its form is loaded. A null or empty NpcForm means a player
                                    // opponent, whose cards, buildings, form and equipment buffs
                                    // come from the reply.
                                    if (pvpStart.NpcForm != null && 0 < pvpStart.NpcForm.Count)
                                    {
                                        BattleData.GetInstance().pvpIsNPC = true;
                                        LocalUserData.GetInstance().UpDataFormData(pvpStart.NpcForm);
                                    }
                                    else
                                    {
                                        BattleData.GetInstance().pvpIsNPC = false;
                                        // For a player opponent the PVE form dictionary is emptied
                                        // so that only the PVP form data is used.
                                        LocalUserData.GetInstance().pveFormDatasDic.Clear();
                                        LocalUserData.GetInstance().NetPvpRoleDta(pvpStart.Card);
                                        LocalUserData.GetInstance().NewPvpBuilding(pvpStart.Building);
                                        LocalUserData.GetInstance().NetPvpFormData(pvpStart.Form);
                                        BattleData.GetInstance().NetPvpRoleProBuffer(pvpStart.EqptBuf);
                                    }

                                    if (endCb != null)
                                    {
                                        // endCb runs after the opponent is loaded but before
                                        // pvpRemainCount is updated and before "battle" is
                                        // dispatched.
                                        endCb();
                                    }
                                    LocalUserData.GetInstance().pvpRemainCount = pvpStart.PvpCount;
                                    EventSystem.Instance().DispatchEvent("battle", null);
                                }
                                else
                                {
                                    // For every failure code, an error parameter holding
                                    // OnDetermineBuyPVPTimesYes as its callback is registered
                                    // before the hint is dispatched, so the hint handler can offer
                                    // to buy more PVP attempts.
                                    ErrorCodeOverTime vipErrorTime = new ErrorCodeOverTime(0, 0, 0, OnDetermineBuyPVPTimesYes);
                                    ErrMgrFact.Inst().SetLastErrorCodeParam(vipErrorTime);
                                    EventSystem.Instance().DispatchEvent("nethint", pvpStart.code);
                                }
                            });
        }

        /// <summary>
        /// Reports the end of a PVP fight. Result is 2 when isCancel is true, whatever isVictory
        /// is; otherwise it is 1 for a win and 0 for a loss. For example, isCancel=false and
        /// isVictory=true sends 1. validation is passed through unchanged.
        /// </summary>
        public static void PvpEnd(int stageId, int mapId, bool isVictory, int validation, bool isCancel = false, Void_Void recieveCb = null)
        {
            UIUtil.BlockScreenForWaiting(true, EEvent_WaitingBlockState.eDelayCard);
            CTSpvpEnd ctsData = new CTSpvpEnd();
            ctsData.MapID = mapId;
            ctsData.StageID = stageId;
            ctsData.Result = isCancel ? 2 : (isVictory ? 1 : 0);
            ctsData.Validation = validation;

            SocketClient.ShareInstance().SendMsg(ctsData,
                                                delegate(JsonObject jd)
                                                {
                                                    UIUtil.BlockScreenForWaiting(false, EEvent_WaitingBlockState.eDelayCard);
                                                    STCpvpEnd pvpEnd = new STCpvpEnd();
                                                    pvpEnd.Parse(jd);
                                                    if (pvpEnd.code == ErrorCode.OK)
                                                    {
                                                        // A win refreshes the PVP stage data and stores the
                                                        // reward amount and type for the win result frame,
                                                        // which is told to animate the increase.
                                                        if (isVictory)
                                                        {
                                                            LocalUserData.GetInstance().NetPvpstage(pvpEnd.PvpStage);
                                                            PvpBattleWinResultFrame.StartIncrease = true;
                                                            BattleData.GetInstance().newGold = pvpEnd.ResourceQuantity;
                                                            BattleData.GetInstance().resourceType = pvpEnd.ResourceType;
                                                        }

                                                        // The remaining PVP count is taken from the reply
                                                        // only for a cancel or a loss. If isCancel and
                                                        // isVictory are both true, both blocks run.
                                                        if (isCancel || !isVictory)
                                                        {
                                                            LocalUserData.GetInstance().pvpRemainCount = pvpEnd.PvpCount;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        EventSystem.Instance().DispatchEvent("nethint", pvpEnd.code);
                                                        Logger.LogMsg("pvp end bug  " + pvpEnd.code);
                                                    }
                                                    // recieveCb is called after every reply, including
                                                    // failures, once the screen has been unblocked.
                                                    if (recieveCb != null)
                                                        recieveCb();
                                                });
        }

        /// <summary>
        /// Requests a quick clear of a stage for the given number of times and cost. The screen is
        /// not blocked. On OK the returned items and times go to SweepInfoData.
        /// </summary>
        public static void QuickStage(int times, int stageid, int cost)
        {
            CTSpass1Key CTSData = new CTSpass1Key();
            CTSData.Times = times;
            CTSData.StageID = stageid;
            CTSData.Cost = cost;
            SocketClient.ShareInstance().SendMsg(CTSData,
                                                delegate(JsonObject jd)
                                                {
                                                    STCpass1Key STCData = new STCpass1Key();
                                                    STCData.Parse(jd);
                                                    if (STCData.code == ErrorCode.OK)
                                                    {
                                                        SweepInfoData.GetInstance().UpSweepInfo(STCData.ItemList, STCData.Times);
                                                    }
                                                    else
                                                    {
                                                        // On failure, listeners are told the sweep did not
                                                        // settle (false). The VIP error parameters are
                                                        // registered before "nethint" is dispatched, so the
                                                        // hint can use them.
                                                        IEventFactory.GetInstance().SendEvent(new Event_SweepSettlenebtDataChanged(false));
                                                        ErrMgrFact.Inst().SetLastErrorCodeParam(
                                                            new VIPErrorCodeParam { FunNameID = 101166, FunColName = "quick_gem" });
                                                        EventSystem.Instance().DispatchEvent("nethint", STCData.code);
                                                    }
                                                });
        }

        /// <summary>
        /// Buys more PVP attempts. This is the callback registered on a failed PvpStart. On OK it
        /// stores the new count and shows a localized message.
        /// </summary>
        public static void OnDetermineBuyPVPTimesYes()
        {
            UIUtil.BlockScreenForWaiting(true, EEvent_WaitingBlockState.eDelayCard);
            CTSbuyPvpTimes ctsData = new CTSbuyPvpTimes();
            SocketClient.ShareInstance().SendMsg(ctsData,
                                                delegate(JsonObject jd)
                                                {
                                                    STCbuyPvpTimes stcData = new STCbuyPvpTimes();
                                                    stcData.Parse(jd);
                                                    // Here the screen is unblocked after parsing, unlike
                                                    // the other handlers, which unblock first. A parse
                                                    // exception would leave the screen blocked.
                                                    UIUtil.BlockScreenForWaiting(false, EEvent_WaitingBlockState.eDelayCard);
                                                    if (stcData.code == ErrorCode.OK)
                                                    {
                                                        LocalUserData.GetInstance().NetUpdatePvpCount(stcData.PvpCount);
                                                        MessageBox.Show(MLangMgr.Inst().GetText(910890));
                                                    }
                                                    else
                                                    {
                                                        EventSystem.Instance().DispatchEvent("nethint", stcData.code);
                                                    }
                                                });
        }

        /// <summary>
        /// This overload takes the map and stage ids from the stage's pvpStageListData and forwards
        /// endCb unchanged.
        /// </summary>
        public static void PvpStart(StageListData stageListData, Void_Void endCb = null)
        {
            PvpStart(stageListData.pvpStageListData.map_id, stageListData.pvpStageListData.stage_id, endCb);
        }
    }
}
