/*
 * Shared base for the Dott-mode result screens. Subclasses set prefabName and activeSoundName in
 * their constructors. The prefab is loaded asynchronously, its instance becomes the root, and its
 * DottEnemyDetailMono component is kept. On activation the frame plays the optional sound and the
 * WindowDown animation, subscribes eGoOnGame to a return to the map, and calls the virtual
 * ReFresh, which by default fills the army slots and reward slots from BattleData. Deactivation
 * unsubscribes and releases the loaded asset.
 */
using System.Collections.Generic;
using ZensaRix.Db;
using ZensaRix.Res;
using ZensaRix.UI;
using Welvavex.Logic.Audio.Mgr;
using Welvavex.Logic.Stage;
using Welvavex.Logic.UData;
using UnityEngine;
using Logger = ZensaRix.Util.Logger;
using Random = System.Random;

namespace Welvavex.Logic.UI.Frame
{
    public class BattleDottResultBase : GUIFrameDefaultImpl
    {
        /// <summary>
        /// Holds the reference added in OnLoadFinished, so OnDeactive can release it once and then
        /// null it.
        /// </summary>
        private AssetRef go_victory_effectAsset;

        /// <summary>
        /// Component on the prefab root that receives per-slot blood and energy values.
        /// FreshPlayerForm feeds it and then calls Fresh.
        /// </summary>
        private DottEnemyDetailMono detailMono;

        #region Frame

        // 这些音效资源连带下面的激活再断资源 都搬入这个基类进行统一 这是主动维护重复的逻辑
        protected string activeSoundName = string.Empty;
        /// <summary>
        /// The constructor here sets the win prefab. Subclasses overwrite it after base(id), before
        /// OnLoadAsset reads it.
        /// </summary>
        protected string prefabName;

        public BattleDottResultBase(int id)
            : base(id)
        {
            prefabName = "UI/Prefab/Layer_Background/TVEBattleResultWin.prefab";
        }

        public override void OnInitOnce()
        {
            base.OnInitOnce();
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        public override void OnActive()
        {
            base.OnActive();
            GUIEventMgr.funcs[(int)GUIFrameEventID.eGoOnGame] += BackToHome;
            // Only a frame whose sound name is set stops the current audio and plays that effect
            // at 0.8. With an empty name, the current audio keeps playing.
            if (!string.IsNullOrEmpty(activeSoundName))
            {
                AudioMgr.GetInstance().Stop();
                SoundMgr.GetInstance().Play(activeSoundName, 0.8f, false, false);
            }

            // 播放动画
            var ani = GetRoot().GetComponent(typeof (Animation)) as Animation;
            ani.Play("WindowDown");

            ReFresh();
        }

        /// <summary>
        /// Default refresh fills the army first, then the rewards. BattleLoseDott overrides it to
        /// show a tower-burst state in some cases.
        /// </summary>
        protected virtual void ReFresh()
        {
            FreshPlayerForm();
            FreshReward();
        }

        public override void OnDeactive()
        {
            base.OnDeactive();
            GUIEventMgr.funcs[(int)GUIFrameEventID.eGoOnGame] -= BackToHome;
            if (null != go_victory_effectAsset)
            {
                go_victory_effectAsset.Release();
                go_victory_effectAsset = null;
            }
        }

        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
            IResFact.Inst().LoadAssetAsync(prefabName, this, "OnLoadFinished");
        }

        public override void OnRelease()
        {
            base.OnRelease();
        }

        protected void OnLoadFinished(string name, AssetRef asset)
        {
            // The asset takes its own reference before being stored, so the release in OnDeactive
            // balances it.
            var go = GameObject.Instantiate(asset.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            asset.AddRef();
            go_victory_effectAsset = asset;
            SetRoot(go);

            if (null != go)
            {
                // Only a non-null instance is searched; otherwise detailMono keeps its previous
                // value.
                detailMono = go.GetComponent(typeof (DottEnemyDetailMono)) as DottEnemyDetailMono;
            }
        }


        public void BackToHome(GameObject btnGo, Object obj, string command)
        {
            // Wired to eGoOnGame, so this handler leaves the battle for the map through the
            // current stage battle.
            StageBattleFactory.GetCurStageBattle().GoBattle2Map();
        }

        #endregion

        #region BattleResult

        protected void FreshPlayerForm()
        {
            if (null == GetRoot())
            {
                Logger.Assert(false, " FreshPlayerForm GetRoot() is Null! ");
                return;
            }
            // 队形重排
            string Army_path_pattern_str = "Army/Army{0}";
            // Slots are filled in dictionary order. The index advances only for legions that pass
            // every check, so shown slots stay contiguous from Army/Army1.
            var dic = BattleData.GetInstance().mLegionDataDic;
            if (null != dic && dic.Count > 0)
            {
                BattleLegionData value = null;
                RoleData roleData = null;
                int index = 0;

                foreach (KeyValuePair<int, BattleLegionData> pair in dic)
                {
                    value = pair.Value;
                    if (null == value)
                        continue;
                    roleData = value.roleData;
                    if ((null == roleData) || (null == roleData.cardListData))
                        continue;

                    // A legion whose card id is missing from the local role data is asserted and
                    // skipped, and it takes no slot.
                    if (!LocalUserData.GetInstance().roleDatasDic.ContainsKey(roleData.cardListData.id))
                    {
                        Logger.Assert(false, " cardList id wrong:" + roleData.cardListData.id);
                        continue;
                    }

                    // Slot paths are 1-based: index 0 maps to Army/Army1.
                    var itemGo = GetRoot().transform.FindChild(string.Format(Army_path_pattern_str, index + 1)).gameObject;

                    var HeroCard =
                        UICommonUtil.MakeHeroCard(
                            LocalUserData.GetInstance().roleDatasDic[roleData.cardListData.id],
                            itemGo);
                    // A failed card build only asserts; the slot is still used below.
                    if (null == HeroCard)
                    {
                        Logger.Assert(false, " itemGo FreshPlayerForm HeroCard GameObject is Null!");
                    }
                    var cStatus =
                        LocalUserData.GetInstance().GameActInstance.GetCardDottStatusByCardId(
                            roleData.cardListData.id);
                    if (null == cStatus)
                    {
                        Logger.Assert(false, " cStatus is Null for cardlistid:" + roleData.cardListData.id);
                        continue;
                    }
                    // Zero or negative hp marks the slot dead, but its bars are still reported.
                    if (0 >= cStatus.gForm.hero_hp)
                    {
                        itemGo.transform.FindChild("dead").gameObject.SetActive(true);
                    }

                    // Hp and energy are scaled by 0.01: hero_hp 75 and energy 40 become 0.75 and
                    // 0.4 for this slot's index.
                    detailMono.SetOneEnemyBlood(index, cStatus.gForm.hero_hp*0.01f, cStatus.gForm.energy*0.01f);
                    index++;
                }
            }

            // Runs even when no legion was shown, so the detail view always redraws.
            detailMono.Fresh();
        }


        protected void FreshReward()
        {
            if (null == GetRoot())
            {
                Logger.Assert(false, " GetRoot() is Null! ");
                return;
            }

            string Item_path_pattern_str = "Item/Item{0}";
            // Up to four slots take glory gold, gold and experience in that order, and zero
            // amounts are skipped.
            int Item_len = 4;

            bool hasAddGloryGold = false;
            bool hasAddGold = false;
            bool hasAddExp = false;
            GameObject itemGo = null;
            for (int i = 0; i < Item_len; i++)
            {
                itemGo = GetRoot().transform.FindChild(string.Format(Item_path_pattern_str, i + 1)).gameObject;
                if (null == itemGo)
                    continue;
                // Each reward is placed once. With newGloryGold 0, newGold 50 and newExp 10, Item1
                // shows gold and Item2 experience. Item3 reaches the break, which leaves Item3 and
                // Item4 untouched.
                if (0 < BattleData.GetInstance().newGloryGold && !hasAddGloryGold)
                {
                    UICommonUtil.MakeGloryCoin(BattleData.GetInstance().newGloryGold, itemGo);
                    hasAddGloryGold = true;
                }
                else if (0 < BattleData.GetInstance().newGold && !hasAddGold)
                {
                    UICommonUtil.MakeGold(BattleData.GetInstance().newGold, itemGo);
                    hasAddGold = true;
                }
                else if (0 < BattleData.GetInstance().newExp && !hasAddExp)
                {
                    UICommonUtil.MakeExp(BattleData.GetInstance().newExp, itemGo);
                    hasAddExp = true;
                }
                else
                    break;
            }
        }

        private void CheckAndShowLevelUp()
        {
            // The user's current level minus the level recorded for the battle. A level of 12 now
            // and 10 before gives 2, which is positive and schedules the level-up popup.
            int levelUpNum = LocalUserData.GetInstance().userListData.level - BattleData.GetInstance().curLevel;
            if (levelUpNum > 0)
            {
                // 做升级特效
                int timerId = 0;
                // The timer is created with 2300 and OnPlayerLvUp as its callback, then started
                // through the id it returns.
                ZensaRix.Time.TimerFactory.GetInstance().Create(2300, OnPlayerLvUp, out timerId, false, false, true);
                ZensaRix.Time.TimerFactory.GetInstance().Start(timerId);
            }
        }

        private void OnPlayerLvUp()
        {
            if (null == GetRoot())
            {
                Logger.Assert(false, "BattleWinResultFrame Root is Null!");
                return;
            }
            // Passes the old and new levels to the level-up frame, shows OK_button and brings that
            // frame forward. If the frame cannot be found, nothing happens.
            var frame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.ePlayerLevelUpFrame) as PlayerLevelUpFrame;
            if (null == frame)
                return;

            frame.curUserLv = BattleData.GetInstance().curLevel;
            frame.nextUserLv = LocalUserData.GetInstance().userListData.level;
            GetRoot().transform.FindChild("Button/OK_button").gameObject.SetActive(true);
            GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.ePlayerLevelUpFrame);
        }

        #endregion
    }
}
