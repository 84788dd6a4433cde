/*
 * Popup that shows another player's rank details: level, name, rank, force, a main icon and up to
 * five card icons. Its prefab loads asynchronously in OnLoadAsset, and OnLoadFinished sets the
 * root that RefreshTeam looks children up from. playerId selects the detail from GameActInstance,
 * and playerRank is shown as given; both are read when the popup activates. Activation registers
 * the close handler and runs RefreshTeam; deactivation removes the handler.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ZensaRix.UI;
using Welvavex.Logic.UData;
using ZensaRix.Db;
using static ZensaRix.Db.all_cards_info;
using ZensaRix.Util;
using Welvavex.Logic.Frame;
using ZensaRix.NetWork;
using Welvavex.Logic.Util;
using ZensaRix.Res;
using Logger = ZensaRix.Util.Logger;

namespace Welvavex.Logic.UI.Frame
{
    public class TargetPlayerDetailedPop : GUIFrameDefaultImpl
    {
        /// <summary>
        /// Number of card slots in the popup, Info/Icon1 to Info/Icon5; longer forms are cut to
        /// this many.
        /// </summary>
        public const int MAX_DISPLAY_COUNT = 5;

        private string mPlayerId;
        public string playerId
        {
            set { mPlayerId = value; }
            get { return mPlayerId; }
        }

        private string mPlayerRank;
        public string playerRank
        {
            set { mPlayerRank = value; }
            get { return mPlayerRank; }
        }

        /// <summary>
        /// Every card icon instantiated by ShowArenaHeadportrait is added here.
        /// </summary>
        private List<GameObject> lCards = new List<GameObject>();
        public TargetPlayerDetailedPop(int id)
            : base(id)
		{
		}

        public override void OnActive()
        {
            base.OnActive();
            GUIEventMgr.funcs[(int)GUIFrameEventID.eArenaDetailedClose] = GUIEventMgr.funcs[(int)GUIFrameEventID.eArenaDetailedClose] + new GUIEventMgr.EventFunction(FormBack);
            // Refills every field on each activation from the current detail data.
            RefreshTeam();
        }

        public override void OnDeactive()
        {
            base.OnDeactive();
            GUIEventMgr.funcs[(int)GUIFrameEventID.eArenaDetailedClose] = GUIEventMgr.funcs[(int)GUIFrameEventID.eArenaDetailedClose] - new GUIEventMgr.EventFunction(FormBack);
        }

        public void FormBack(GameObject go, UnityEngine.Object obj, string command)
        {
            GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eTargetDetailDetailed, true);
        }

		public override void OnLoadAsset()
		{
			base.OnLoadAsset();
            // Loaded on the eDelay channel; the loader calls back the method named OnLoadFinished
            // on this frame.
            IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/ArenaBattleList/ArenaPopupWindow.prefab", this, "OnLoadFinished", true, ELoadAsyncChannel.eDelay);
		}

		public void OnLoadFinished(string name, AssetRef ass)
		{
			// The instantiated prefab becomes the frame root, and GetPath searches for children
			// under it.
			GameObject go = UnityEngine.Object.Instantiate(ass.Asset, Vector3.one, Quaternion.identity) as GameObject;

			SetRoot(go);
		}

        private Transform GetPath(string path)
        {
            return GetRoot().transform.FindChild(path);
        }

        /// <summary>
        /// GetDottDetailInfo casts whatever this returns to PlayerDottRankInfo, so an override must
        /// return that type or null.
        /// </summary>
        public virtual object GetDetailData()
        {
            return LocalUserData.GetInstance().GameActInstance.GetDottRankPlayerDetail(playerId);
        }

        public PlayerDottRankInfo GetDottDetailInfo()
        {
            return (PlayerDottRankInfo)GetDetailData();
        }

        /// <summary>
        /// 重新刷新佣兵信息
        /// </summary>
        public void RefreshTeam()
        {
            // Nothing is filled in when no detail exists for playerId.
            if (GetDottDetailInfo() == null)
            {
                Logger.LogWarning("GetDottDetailInfo is Null!");
                return;
            }

            (GetPath("Title/lv_num").GetComponent<UILabel>()).text = GetDottDetailInfo().detailShow.level.ToString();

            (GetPath("Title/name").GetComponent<UILabel>()).text = GetDottDetailInfo().detailShow.player_name;

            (GetPath("Info/Pro1/pro").GetComponent<UILabel>()).text = playerRank;

            (GetPath("Info/Pro2/pro").GetComponent<UILabel>()).text = GetDottDetailInfo().detailShow.force.ToString();

            (GetPath("Icon").GetComponent<UISprite>()).spriteName = Formula_cs.GetRoleInfo(
                Formula_cs.GetAllCardsInfoById(GetDottDetailInfo().detailShow.show_card_id).hero_id
                ).icon_name + "_L";

            // The big icon above uses the show card's hero icon name plus _L, the same naming used
            // for each slot icon below.
            ShowArenaHeadportrait(GetDottDetailInfo().detailShow);
        }

        public virtual void ShowArenaHeadportrait(playerDetailShow detail)
        {
            // The square card prefab is loaded once and cloned for each slot.
            AssetRef ar = IResFact.Inst().LoadAssetImmediately("UI/Prefab/Icon/SquareCard.prefab", true);

            bool bNPC = false;
            int nCount = 0;
            // NPC forms take priority when present and non-empty; otherwise the player's form
            // count is used. Either count is then capped at MAX_DISPLAY_COUNT, so 7 forms show 5
            // icons.
            if (detail.npcForms != null && 0 < detail.npcForms.Count)
            {
                bNPC = true;
                nCount = detail.npcForms.Count;
            }
            else
            {
                nCount = detail.form.Count;
            }

            if (nCount > TargetPlayerDetailedPop.MAX_DISPLAY_COUNT)
            {
                nCount = TargetPlayerDetailedPop.MAX_DISPLAY_COUNT;
            }
            
            for (int i = 0; i < nCount; i++)
            {
                if (bNPC)
                {
                    // Bad NPC entries (null or card_id not positive) are removed from
                    // detail.npcForms itself, nCount shrinks to fit, and i steps back so the entry
                    // that slid into index i is read next. With [A, null, C] and nCount 3, i = 1
                    // drops the null, nCount becomes 2, and C goes to Icon2.
                    if (null == detail.npcForms[i] ||
                        0 >= detail.npcForms[i].card_id)
                    {
                        Logger.LogWarning(" npc DataError! ");
                        detail.npcForms.RemoveAt(i);
                        nCount = Mathf.Min(nCount, detail.npcForms.Count);
                        i--;
                        continue;
                    }
                }

                int nQuality = 0;
                int nGrade = 0;
                int nLv = 0;
                int nCardId = 0;

                nQuality = bNPC ? detail.npcForms[i].quality : detail.cards[i].quality;
                nGrade = bNPC ? detail.npcForms[i].grade : detail.cards[i].grade;
                nCardId = bNPC ? detail.npcForms[i].card_id : detail.cards[i].card_id;
                // Level is fixed at 1 for SetInfo and for the star display.
                nLv = 1;

                GameObject go = UnityEngine.Object.Instantiate(ar.Asset, Vector3.zero, Quaternion.identity) as GameObject;
                (go.gameObject.GetComponent(typeof(CardAttrAttachPicMono)) as CardAttrAttachPicMono).SetInfo(0, nLv, nQuality, 0, nGrade);
                
                all_cards_info_data cardInfo = Formula_cs.GetAllCardsInfoById(nCardId);
                lCards.Add(go);
                (go.transform.FindChild("suit_num").GetComponent<UILabel>()).text = Formula_cs.ConvertCardNumber(cardInfo.num);
                (go.transform.FindChild("suit").GetComponent<UISprite>()).spriteName = CardUtils.ConvertSuits4id(cardInfo.suits);
                (go.transform.FindChild("Icon").GetComponent<UISprite>()).spriteName = Formula_cs.GetRoleInfo(cardInfo.hero_id).icon_name + "_L";

                UtilForFrame.ShowCardStart(go, nLv);

                // Index i goes into Info/Icon(i+1), so the first card fills Icon1; local position
                // and scale are reset after parenting so the icon sits at the slot's origin at
                // unit size.
                go.transform.parent = GetPath("Info/Icon" + (i + 1)).transform;
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = Vector3.one;
            }
        }

        public override void CloseByAndroidBackBtn()
        {
            // The Android back button closes the popup the same way as the close event.
            base.CloseByAndroidBackBtn();
            FormBack(null, null, string.Empty);
        }
    }
}
