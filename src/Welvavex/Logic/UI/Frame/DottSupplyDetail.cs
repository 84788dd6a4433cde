/*
 * Shop-style frame that lists the supplies of one stage, taken from the stage info passed to
 * SetSTCStageInfo, and lets the player claim one. Picking an item raises ChooseOneGoods, which
 * first checks that this frame's stage is the current one. A tower-HP supply is then requested
 * right away, and an attack or defence supply is first written into the local tower status and
 * then requested. An HP or energy supply instead opens the battle role list with this frame as its
 * listener, and OnCardSelected applies the gain to the chosen card and sends the request with that
 * card's id. GetSupply blocks the screen and sends the request; on reply it updates the stage id,
 * fires SucceedCb, shows a message and closes whichever frame is open. curSelectedSupply links
 * these steps and is cleared after a success or when the role list is backed out of.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ZensaRix.UI;
using Welvavex.Logic.UData;
using ZensaRix.Db;
using static ZensaRix.Db.guard_tower_item_info;
using static ZensaRix.Db.tve_stage_info;
using ZensaRix.Util;
using Welvavex.Logic.Frame;
using ZensaRix.NetWork;
using Welvavex.Logic.Util;
using ZensaRix.Res;
using ZensaRix.Event;
using ZensaRix.MLan;
using SimpleJson;
using Logger = ZensaRix.Util.Logger;

namespace Welvavex.Logic.UI.Frame
{
    public class DottSupplyDetail : ShopFrame, IDottDetailBaseFrame, RoleListFrameFreshListener
    {
        protected AssetRef frameAsset;
        /// <summary>
        /// Optional callback, run only when the server answers a supply request with ErrorCode.OK,
        /// just before the success message is shown.
        /// </summary>
        public Void_Void SucceedCb;  

        /// <summary>
        /// Supply picked in ChooseOneGoods; read later by OnCardSelected and
        /// UpdateGloryBuff_Native, and set back to null by ShowSucceedMessage and
        /// OnRoleListFrameClose.
        /// </summary>
        private glorySupply curSelectedSupply;
        /// <summary>
        /// Stage info whose Supply list feeds the shop grid; stays null until SetSTCStageInfo
        /// receives a non-null value.
        /// </summary>
        private STCgetStageInfo stcStageInfo;
        /// <summary>
        /// Stage this frame shows; compared with the current stage before any claim and sent as
        /// GloryStageID with each request.
        /// </summary>
        protected int mDottStageId;

        public DottSupplyDetail(int id)
            : base(id)
		{
		}

        /// <summary>
        /// Home, the shop back button and FormBack (hooked to eCloseDottEnemyDetail in OnActive)
        /// all close this frame in the same way.
        /// </summary>
        protected override void On2Home(GameObject go, UnityEngine.Object obj, string command)
        {
            ZensaRix.UI.GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eDottSupplyFrame, true);
        }

        protected override void OnShopBack(GameObject go, UnityEngine.Object obj, string command)
        {
            GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eDottSupplyFrame, true);
        }

        public virtual void FormBack(GameObject btnGo, UnityEngine.Object obj, string command)
        {
            GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eDottSupplyFrame, true);
        }

        /// <summary>
        /// 获取佣兵榜的佣兵
        /// </summary>
        /// <returns></returns>
        protected List<RoleData> GetFormTeams()
        {
            // Cards already placed in the glory forms; OnFreshCardListItem marks these as in use.
            return Formula_cs.GetGloryForms();
        }

        #region RoleListFrameFreshListener
        public void OnFreshCardListItem(GridContentUserData userData, GameObject itemGo)
        {
            // Null data, or data that is not card-list data, only logs a warning and leaves the
            // cell untouched, including its HP bar.
            if (null == userData)
            {
                Logger.LogWarning("userData is Null!");
                return;
            }

            UserDataForCardList udfcl = userData as UserDataForCardList;
            if (null == udfcl)
            {
                Logger.LogWarning("userData Cast get Null!");
                return;
            }

            RoleData rd = udfcl.roleData;
            cardIcon card = itemGo.GetComponent(typeof(cardIcon)) as cardIcon;
            if (null != card && null != rd)
            {
                // 设置卡牌选中状态
                if (this.GetFormTeams().Contains(rd))
                {
                    card.title_SelectMask.SetActive(true);
                    card.status.text = Formula_cs.GetCardUsedByText(1);
                    card.flag.gameObject.SetActive(true);
                }
                else
                {
                    card.title_SelectMask.SetActive(false);
                    card.status.text = string.Empty;
                    card.flag.gameObject.SetActive(false);
                }
            }

            // 设置卡牌血量进度条
            UICommonUtil.FreshGloryCardBlood(itemGo, udfcl.roleData);
        }

        public void OnSortCardListEnd(ref List<RoleData> rdList)
        {
            if (null == rdList)
            {
                Logger.Assert(false, " OnSortedCardListEnd roleData list is Null! ");
                return;
            }

            // Sorts the caller's list in place with the glory comparison; the list reference
            // itself is not replaced.
            rdList.Sort(Formula_cs.SortedCardsByGlory);
        }

        public void OnCardSelected(RoleData rd, GameObject go)
        {
            if (null == rd)
            {
                Logger.LogWarning("OnCardSelectd rd is Null!");
                return;
            }

            // Does nothing unless ChooseOneGoods left a supply pending and the card has list data.
            if (null != rd && null != curSelectedSupply &&
                null != rd.cardListData)
            {
                CardBattleStatus gCard = LocalUserData.GetInstance().GameActInstance.
                    GetCardDottStatusByCardId(rd.cardListData.id);

                if (null == gCard)
                {
                    Logger.LogWarning("GetCardBattleStatus is Null by CardListId :" + rd.cardListData.id);
                    return;
                }

                // The gain is applied to the local card status before the server answers, capped
                // at 100: energy 80 with rate 30 becomes min(100, 110) = 100. Other supply types
                // only log a warning, and the request below is still sent.
                switch ((EGlorySupplyType)curSelectedSupply.supplyType)
                {
                    case EGlorySupplyType.eHeroEnergy:
                        gCard.gForm.energy = Mathf.Min(
                            100, gCard.gForm.energy + curSelectedSupply.rate);
                        break;
                    case EGlorySupplyType.eHeroHp:
                        gCard.gForm.hero_hp = Mathf.Min(
                            100, gCard.gForm.hero_hp + curSelectedSupply.rate);
                        break;
                    default:
                        Logger.LogWarning(
                            "Not found fixed case for SupplyType  curSelectedSupply.supplyType:" + curSelectedSupply.supplyType);
                        break;

                }

                // The chosen card's list id is the only entry in Ids; afterwards the cell's HP bar
                // is redrawn from the updated status.
                GetSupply(curSelectedSupply.id, new List<int>(){rd.cardListData.id});
                UICommonUtil.FreshGloryCardBlood(go, rd);
            }
        }
        #endregion

        public virtual void ChooseOneGoods(GameObject btnGo, UnityEngine.Object obj, string command)
        {
            // Claims are only allowed on the current stage; an older stage shows tips text 101105
            // and changes nothing. UpdateOneListItem disables the buttons with the same check.
            if (mDottStageId != LocalUserData.GetInstance().GameActInstance.GetCurDottStageId())
            {
                MessageBox.Show(
                        MLangMgr.Inst().GetText(101105),
                        EMsgBoxType.eTips,
                        null, null, string.Empty, string.Empty, false);
                return;
            }

            // The command carries the supply id that UpdateOneListItem stores in the cell button's
            // EventMsg; a non-numeric command makes Convert.ToInt32 throw.
            int itemId = Convert.ToInt32(command);
            curSelectedSupply = GetGlorySupply(itemId);
            if (null == curSelectedSupply)
            {
                Logger.LogWarning("GetGlorySupply null!  dataId:" + itemId);
                return;
            }

            // Tower HP needs no target and is requested at once. Hero HP and energy need a card
            // picked in the role list first. The four attack and defence buffs are written into
            // the local tower status, then requested.
            switch ((EGlorySupplyType)curSelectedSupply.supplyType)
            {
                case EGlorySupplyType.eTowerHp:
                    GetSupply(itemId);
                    break;
                case EGlorySupplyType.eHeroHp:
                case EGlorySupplyType.eHeroEnergy:
                    GetHeroSupply(itemId, curSelectedSupply);
                    break;
                case EGlorySupplyType.eHeroPhAtk:
                case EGlorySupplyType.eHeroMgAtk:
                case EGlorySupplyType.eHeroPhDef:
                case EGlorySupplyType.eHeroMgDef:

                    UpdateGloryBuff_Native();
                    GetSupply(itemId);
                    break;
                default:
                    Logger.LogWarning("Not found supplyType");
                    break;
            }
        }

        /// <summary>
        /// Overwrites the matching tower stat with the supply's rate rather than adding to it; for
        /// example, rate 15 makes ph_atk 15 whatever it held before.
        /// </summary>
        private void UpdateGloryBuff_Native()
        {
            if (null == curSelectedSupply)
            {
                Logger.LogWarning("UpdateGloryBuff_Native  gs is Null!");
                return;
            }

            TowerBattleStatus dottBs = LocalUserData.GetInstance().GameActInstance.GetCurTowerInfo();
            if (null == dottBs)
            {
                Logger.LogWarning("GetCurGloryTowerInfo is Null!");
                return;
            }

            switch ((EGlorySupplyType)curSelectedSupply.supplyType)
            {
                case EGlorySupplyType.eHeroPhAtk:
                    dottBs.gTower.ph_atk = curSelectedSupply.rate;
                    break;
                case EGlorySupplyType.eHeroMgAtk:
                    dottBs.gTower.mg_atk = curSelectedSupply.rate;
                    break;
                case EGlorySupplyType.eHeroPhDef:
                    dottBs.gTower.ph_def = curSelectedSupply.rate;
                    break;
                case EGlorySupplyType.eHeroMgDef:
                    dottBs.gTower.mg_def = curSelectedSupply.rate;
                    break;
                default:
                    Logger.LogWarning("UpdateGloryBuff_Native is Null!");
                    break;
            }
        }

        /// <summary>
        /// Switches the shared battle role list into HP-recover or energy-recover mode, registers
        /// this frame as its fresh listener and back callback, and then swaps this frame out for
        /// it. Other supply types leave the list's mode as it was.
        /// </summary>
        private void GetHeroSupply(int supplyId, glorySupply gs)
        {
            RoleListForBattle roleList = (RoleListForBattle)GUIFrameMgrFactory.GetInstance().
                GetFrame((int)GUIFrameID.eRoleListForBattle);
            roleList.ClearSelected();

            switch ((EGlorySupplyType)gs.supplyType)
            {
                case EGlorySupplyType.eHeroHp:
                    roleList.GetID = RoleListFrame.EFrameState.eRoleHPRecover;
                    break;
                case EGlorySupplyType.eHeroEnergy:
                    roleList.GetID = RoleListFrame.EFrameState.eRoleEnergyRecover;
                    break;
                default:
                    break;
            }

            roleList.freshListener = this;
            roleList.EnableShowAlone();
            roleList.needTakeOff = null;
            roleList.onBackCB = OnRoleListFrameClose;

            GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eDottSupplyFrame, true);
            // The screen is blocked with eQuickCard while the role list comes forward.
            UIUtil.BlockScreenForWaiting(true, EEvent_WaitingBlockState.eQuickCard);
            GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eRoleListForBattle);
        }

        /// <summary>
        /// Undoes the hooks set in GetHeroSupply so the shared role list stops calling back into
        /// this frame; does nothing if that frame is absent.
        /// </summary>
        private void ResetRolelistForBattle()
        {
            RoleListForBattle tmpRfb = (RoleListForBattle)GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eRoleListForBattle);
            if (null != tmpRfb)
            {
                tmpRfb.ClearSelected();
                tmpRfb.freshListener = null;
                tmpRfb.onBackCB = null;
            }
        }

        private void OnRoleListFrameClose()
        {
            // A supply still selected here means nothing was claimed, since ShowSucceedMessage
            // clears it on success, so the supply frame is reactivated. The role list hooks are
            // reset in either case.
            if (null != curSelectedSupply &&
                null != stcStageInfo)
            {
                curSelectedSupply = null;
                GUIFrameMgrFactory.GetInstance().Active(
                    (int)GUIFrameID.eDottSupplyFrame, null);
            }

            ResetRolelistForBattle();
        }

        private void GetSupply(int supplyId, List<int> ids = null)
        {
            UIUtil.BlockScreenForWaiting(true, EEvent_WaitingBlockState.eDelayCard);        // 接收服务器回应前屏蔽UI接受事件

            // Ids stays null for tower and buff supplies and holds one card id for hero supplies.
            CTSgainSupply ctsGS = new CTSgainSupply();
            ctsGS.GloryStageID = mDottStageId;
            ctsGS.Index = supplyId;
            ctsGS.Ids = ids;

            SocketClient.ShareInstance().SendMsg(ctsGS,
                (JsonObject jd) =>
                {
                    // The waiting block is lifted first, whatever the result.
                    UIUtil.BlockScreenForWaiting(false, EEvent_WaitingBlockState.eDelayCard);

                    STCgainSupply stcGS = new STCgainSupply();
                    stcGS.Parse(jd);

                    if (ErrorCode.OK == stcGS.code)
                    {
                        // If NewStageID differs from mDottStageId, later ChooseOneGoods calls on
                        // this frame show the tips message instead of claiming.
                        LocalUserData.GetInstance().GameActInstance.UpdateDottStageId(stcGS.NewStageID);
                        if (null != SucceedCb)
                        {
                            SucceedCb();
                        }

                        ShowSucceedMessage(supplyId, stcGS);
                    }
                    else
                    {                        
                        // A failure is passed on as a nethint event carrying the error code.
                        EventSystem.Instance().DispatchEvent("nethint", stcGS.code);
                    }

                    // Whatever the result, the open frame is closed: the role list is backed out
                    // of and unhooked, or otherwise the supply frame is deactivated.
                    if (GUIFrameMgrFactory.GetInstance().IsActive((int)GUIFrameID.eRoleListForBattle))
                    {
                        GUIFrameMgrFactory.GetInstance().BackFrame();
                        ResetRolelistForBattle();
                    }
                    else if (GUIFrameMgrFactory.GetInstance().IsActive((int)GUIFrameID.eDottSupplyFrame))
                    {
                        GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eDottSupplyFrame, true);
                    }
                });
        }

        private void ShowSucceedMessage(int supplyId, STCgainSupply stc)
        {
            if (null == stc)
            {
                Logger.LogWarning("SHowSucceedMessage wrong! STCgainSupply is Null!");
                return;
            }
            
            // The message is the item's explain text with the server's returned Rate filled in.
            guard_tower_item_info_data data = Formula_cs.GetGuardSupplyItem(supplyId);
            if (null == data)
            {
                Logger.Assert(false, " gurad_tower_item_info is null! for id:" + supplyId);
                return;
            }

            string strShow = MLangMgr.Inst().GetTextById(data.explain, new string[] { stc.Rate.ToString() });
            // Clearing the selection marks the supply as claimed, so OnRoleListFrameClose will not
            // reopen the supply frame.
            curSelectedSupply = null;
            MessageBox.Show(strShow, EMsgBoxType.eTips, null, null, string.Empty, string.Empty, false);
        }

        public virtual void BackBottom(GameObject btnGo, UnityEngine.Object obj, string command)
        {
            GUIFrameMgrFactory.GetInstance().Bottom4FrameStack(false);
        }

        public override void OnActive()
        {
            base.OnActive();

            // Handlers are added here and removed in OnDeactive with equal delegates; C# delegate
            // removal matches on method and target, so each deactivation takes back what the
            // matching activation added.
            GUIEventMgr.funcs[(int)GUIFrameEventID.eCloseDottEnemyDetail] = GUIEventMgr.funcs[(int)GUIFrameEventID.eCloseDottEnemyDetail] + new GUIEventMgr.EventFunction(FormBack);
            GUIEventMgr.funcs[(int)GUIFrameEventID.eChooseOnGoods] = GUIEventMgr.funcs[(int)GUIFrameEventID.eChooseOnGoods] + new GUIEventMgr.EventFunction(ChooseOneGoods);
        }

        public override void OnDeactive()
        {
            base.OnDeactive();

            GUIEventMgr.funcs[(int)GUIFrameEventID.eCloseDottEnemyDetail] = GUIEventMgr.funcs[(int)GUIFrameEventID.eCloseDottEnemyDetail] - new GUIEventMgr.EventFunction(FormBack);
            GUIEventMgr.funcs[(int)GUIFrameEventID.eChooseOnGoods] = GUIEventMgr.funcs[(int)GUIFrameEventID.eChooseOnGoods] - new GUIEventMgr.EventFunction(ChooseOneGoods);
        }

        //////////////IDottDetailFrame////////////////////

        public void SetSTCStageInfo(STCgetStageInfo stc)
        {
            // A null value is ignored, and the previous stage info is kept.
            if (null == stc)
            {
                return;
            }
            stcStageInfo = stc;
        }

        protected DottEnemyData GetStageInfo()
        {
            return LocalUserData.GetInstance().GameActInstance.GetDottEnemy(mDottStageId);
        }

        protected tve_stage_info_data GetTveStageInfo()
        {
            // Casts the enemy data's record to the stage table row for mDottStageId.
            return (tve_stage_info_data)GetStageInfo().GetData();
        }

        public int GetdottStageId()
        {
            return mDottStageId;
        }

        public void SetdottStageId(int v)
        {
            mDottStageId = v;
        }

        ///////////////ShopFrame////////////////////////
        protected override System.Collections.ArrayList GetShopDataList()
        {
            // Null stage info, or a missing or empty Supply list, gives null rather than an empty
            // list; otherwise a new ArrayList copy of Supply is returned, so callers do not alter
            // the stage info's own list.
            if (stcStageInfo == null || stcStageInfo.Supply == null || 0 >= stcStageInfo.Supply.Count)
            {
                Logger.LogWarning("DottSupplyDetailFrame ShopDataLis is None!!");
                return null;
            }

            return new System.Collections.ArrayList(stcStageInfo.Supply);
        }

        private glorySupply GetGlorySupply(int dataId)
        {
            // Linear scan over a fresh copy of the supply list that skips null entries and returns
            // the first entry whose id matches.
            ArrayList tmpList = GetShopDataList();
            glorySupply rGs = null;
            for (int i = 0, count = tmpList.Count; i < count; i++)
            {
                if (null == tmpList[i])
                {
                    continue;
                }
                rGs = (glorySupply)tmpList[i];
                if (dataId == rGs.id)
                {
                    return rGs;
                }
            }

            return rGs;
        }

        protected override void UpdateBaseUI(GameObject frameRoot)
        {
            if (null == GetRoot())
            {
                Logger.Assert(false, " GetRoot() is Null! ");
                return;
            }

            // The title label gets text 101210, and the grocer_shop label is enabled.
            UILabel tmpLabel = (UILabel)GetRoot().transform.FindChild("Tittle/home_shop").GetComponent(typeof(UILabel));
            if (null != tmpLabel)
            {
                tmpLabel.text = MLangMgr.Inst().GetText(101210);
            }

            tmpLabel = (UILabel)GetRoot().transform.FindChild("Tittle/grocer_shop").GetComponent(typeof(UILabel));
            if (null != tmpLabel)
            {
                tmpLabel.enabled = true;
            }
        }

        protected override string GetItemPrefabPath()
        {
            return "UI/Prefab/Layer_Background/shop/ShopGrocerCell.prefab";
        }

        protected override void UpdateOneListItem(GameObject cell, GridContentUserData data)
        {
            if (null == cell || null == data)
            {
                Logger.Assert(false, " UpdateOnListItem ");
                return;
            }

            ShopGrocerItemMono shopGrocerIm = (ShopGrocerItemMono)cell.GetComponent(typeof(ShopGrocerItemMono));
            if (null == shopGrocerIm)
            {
                Logger.Assert(false, " ShopGrocerItemMono is Null! ");
                return;
            }

            // Grid entries are the glorySupply objects from GetShopDataList, hence the cast
            // through object. The item row found by supply id gives the name, the icon and an
            // explain text with the rate filled in.
            glorySupply suppply = (glorySupply)(object)data;
            guard_tower_item_info_data dottSupplyItem = Formula_cs.GetGuardSupplyItem(suppply.id);
            if (null == dottSupplyItem)
            {
                Logger.LogWarning("GetGuardSupplyItem Failed! by id:" + suppply.id);
                return;
            }

            shopGrocerIm.nameStr = MLangMgr.Inst().GetText(dottSupplyItem.name);
            
            shopGrocerIm.desStr = MLangMgr.Inst().GetTextById(dottSupplyItem.explain, new string[] {suppply.rate.ToString()});
            shopGrocerIm.texName = dottSupplyItem.icon;
            // Buttons are enabled only while this frame's stage is current, matching the check in
            // ChooseOneGoods.
            shopGrocerIm.getEnable = ( LocalUserData.GetInstance().GameActInstance.GetCurDottStageId() == mDottStageId ) ;
            shopGrocerIm.Fresh();

            BtnMonoHandler btnHoldler = (BtnMonoHandler)cell.transform.FindChild("Button").GetComponent(typeof(BtnMonoHandler));
            // The supply id as text becomes the button's event message, which ChooseOneGoods
            // parses back into an int.
            btnHoldler.EventMsg = suppply.id.ToString();
        }
    }
}
