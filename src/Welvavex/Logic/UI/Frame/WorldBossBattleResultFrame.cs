/*
 * Shows the outcome of a world boss fight. On activation it takes the current activity data from
 * LocalUserData, writes the damage dealt, shows the win or lose background depending on IsKiller,
 * and builds one reward icon per reward item. When auto fight is on, it starts a timer whose
 * callback returns from battle to the map, and deactivation stops and removes that timer. Reward
 * icons are built inside callbacks passed to Formula_cs.GetItemDataByID, one callback per kind of
 * item, each drawing into the slot for that reward.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace Welvavex.Logic.UI.Frame
{
    public class WorldBossBattleResultFrame : BattleResultFrame
    {
        private Welvavex.Logic.UData.GActData.GameActData mData;
        /// <summary>
        /// Format pattern for reward slots: reward index 0 goes to Item/Item1, index 1 to
        /// Item/Item2, and so on.
        /// </summary>
        private System.String giftRoot = "Item/Item{0}";
        /// <summary>
        /// A value of -1 means no timer has been created; OnDeactive checks it before stopping the
        /// timer.
        /// </summary>
        private int timerID = -1;

        public WorldBossBattleResultFrame(System.Int32 id) : base(id) { }

        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
            ZensaRix.Res.IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/WorldBossBattleResult.prefab", this, "OnLoadFinished", true);
        }

        public override void OnActive()
        {
            base.OnActive();
            // Read on every activation before ShowBattleResult, which returns with a warning when
            // it is null.
            mData = Welvavex.Logic.UData.LocalUserData.GetInstance().GameActInstance;
            ShowBattleResult();

            if (mData.AutoFight_worldBoss)
            {
                // Created and started only in auto fight, with AutoReturn as its callback and its
                // id written into timerID.
                ZensaRix.Time.TimerFactory.GetInstance().Create(5000, AutoReturn,out timerID, false, false, false);
                ZensaRix.Time.TimerFactory.GetInstance().Start(timerID);
            }
           
        }

        public override void OnDeactive()
        {
            // Uses the same condition as creation plus a valid id, so a frame shown without auto
            // fight never touches the timer factory.
            if(mData!=null&&mData.AutoFight_worldBoss&&timerID!=-1)
            {
                ZensaRix.Time.TimerFactory.GetInstance().Stop(timerID);
                ZensaRix.Time.TimerFactory.GetInstance().Remove(timerID);
            }

            base.OnDeactive();
            
        }

        private void AutoReturn()
        {
            Welvavex.Logic.Stage.StageBattleFactory.GetCurStageBattle().GoBattle2Map();
        }

        /// <summary>
        /// Overridden with an empty body, so this frame runs no button-visibility logic through
        /// this method.
        /// </summary>
        protected override void ControlBtnShow()
        {

        }

        public void ShowBattleResult()
        {
            // Needs both the instantiated root and the activity data; if either is missing, a
            // warning is logged and nothing is drawn.
            if (null == GetRoot() || mData == null) 
            {
                ZensaRix.Util.Logger.LogWarning(" SHowBattleResult  GetRoot || mData is NulL!");
                return;
            }

            UICommonUtil.SetCompValue("Award/Damage_Num", mData.OnceAttackDamage.ToString(), GetRoot());

            // Exactly one of the win and lose backgrounds is active.
            GetRoot().transform.FindChild("background/win").gameObject.SetActive(mData.IsKiller);
            GetRoot().transform.FindChild("background/lose").gameObject.SetActive(!mData.IsKiller);   
            ShowAwardItem();

        }

        private void ShowAwardItem()
        {
            // Loops i from 1 to Count, so i names the slot and i-1 indexes RewardItems; the prefab
            // must hold an Item/ItemN child for every reward, because the result of FindChild is
            // used without a check.
            for (int i = 1; i <= mData.RewardItems.Count;i++ )
            {
                GameObject iconRootGo = GetRoot().transform.FindChild(System.String.Format(giftRoot, i)).gameObject;
                Welvavex.Logic.UData.Formula_cs.GetItemDataByID(mData.RewardItems[i-1].item_id, (obj) =>
                {   
                    // The first callback receives a card table row and draws by card_type: 1 gives
                    // a hero card, 2 a soul card with its count, 3 a soldier card with its count;
                    // any other card type draws nothing.
                    ZensaRix.Db.all_cards_info.all_cards_info_data cardInfo = (ZensaRix.Db.all_cards_info.all_cards_info_data)obj;
                    switch (cardInfo.card_type)
                    {
                        case 1:
                            GameObject heroCard = UICommonUtil.MakeHeroCard(cardInfo, iconRootGo);
                            heroCard.transform.FindChild("Label").gameObject.SetActive(true);
                            break;
                        case 2:
                            GameObject soulCard = UICommonUtil.MakeSoulCard(cardInfo,mData.RewardItems[i-1].num,iconRootGo,true);
                            soulCard.transform.FindChild("Label").gameObject.SetActive(true);
                            break;
                        case 3:
                            GameObject soldierCard = UICommonUtil.MakeSoldierCard(cardInfo, mData.RewardItems[i - 1].num, iconRootGo,false,true);
                            soldierCard.transform.FindChild("Label").gameObject.SetActive(true);
                            break;
                    }
                }, (obj) =>
                {
                    // Most of the remaining callbacks build an itemInfo from the reward's id and
                    // count with a fixed type and pass it to a UICommonUtil maker; each of these,
                    // like the rune and card cases, turns on the drawn icon's Label child.
                    ZensaRix.NetWork.itemInfo tempInfo = new ZensaRix.NetWork.itemInfo();
                    tempInfo.item_id = mData.RewardItems[i - 1].item_id;
                    tempInfo.type = (int)Welvavex.Logic.UData.EIDType.eIDTypeEquipment;
                    tempInfo.num = mData.RewardItems[i-1].num;
                    GameObject equipCard = UICommonUtil.MakeEquipCardSquare(tempInfo, iconRootGo);
                    equipCard.transform.FindChild("Label").gameObject.SetActive(true);
                }, (obj) =>
                {
                    GameObject runeCard = UICommonUtil.MakeRuneSquareCard(mData.RewardItems[i-1].item_id, mData.RewardItems[i-1].num, iconRootGo, true);
                    runeCard.transform.FindChild("Label").gameObject.SetActive(true);
                }, (obj) =>
                {
                    ZensaRix.NetWork.itemInfo tempInfo = new ZensaRix.NetWork.itemInfo();
                    tempInfo.item_id = mData.RewardItems[i - 1].item_id;
                    tempInfo.type = (int)Welvavex.Logic.UData.EIDType.eIDTypeEquipment;
                    tempInfo.num = mData.RewardItems[i - 1].num;
                    GameObject equipFragCard = UICommonUtil.MakeEquipFragSquare(tempInfo, iconRootGo);
                    equipFragCard.transform.FindChild("Label").gameObject.SetActive(true);
                }, (obj) =>
                {   
                    ZensaRix.NetWork.itemInfo tempInfo = new ZensaRix.NetWork.itemInfo();
                    tempInfo.item_id = mData.RewardItems[i-1].item_id;
                    tempInfo.type = (int)Welvavex.Logic.UData.EIDType.eIDTypeItem;
                    tempInfo.num = mData.RewardItems[i - 1].num;
                    GameObject ulCard = UICommonUtil.MakeItemSquare(tempInfo, iconRootGo);
                    ulCard.transform.FindChild("Label").gameObject.SetActive(true);

                }, (obj) =>
                {
                    ZensaRix.NetWork.itemInfo tempInfo = new ZensaRix.NetWork.itemInfo();
                    tempInfo.item_id = mData.RewardItems[i - 1].item_id;
                    tempInfo.type = (int)Welvavex.Logic.UData.EIDType.eIDTypeHeroSoulCard;
                    tempInfo.num = mData.RewardItems[i - 1].num;
                    GameObject soulstoneCard = UICommonUtil.MakeMaterialSquare(tempInfo, iconRootGo);
                    soulstoneCard.transform.FindChild("Label").gameObject.SetActive(true);

                }, (obj) =>
                {
                    ZensaRix.NetWork.itemInfo tempInfo = new ZensaRix.NetWork.itemInfo();
                    tempInfo.item_id = mData.RewardItems[i - 1].item_id;
                    tempInfo.type = (int)Welvavex.Logic.UData.EIDType.eIDTypeEquipFrag;
                    tempInfo.num = mData.RewardItems[i - 1].num;
                    GameObject fragmentCard = UICommonUtil.MakeMaterialSquare(tempInfo, iconRootGo);
                    fragmentCard.transform.FindChild("Label").gameObject.SetActive(true);

                }, (obj) =>
                {
                    // In the last callback, the id type is looked up from the item id, and
                    // DrawGiftByType draws the reward with 0 as its third argument; unlike the
                    // other callbacks, it does not touch a Label child.
                    Welvavex.Logic.UData.EIDType idType = Welvavex.Logic.UData.Formula_cs.GetIdType(mData.RewardItems[i - 1].item_id);
                    UICommonUtil.DrawGiftByType(idType, mData.RewardItems[i - 1].item_id, 0, iconRootGo);

                });
            }
        }
    }
}
