/*
 * Shows a popup with another player's details and team, all read from LocalUserData.rankInfo,
 * which the rank-pop handlers store before opening this frame. On activation it subscribes to the
 * close event and fills the level, name, rank, force and head icon. It then places one SquareCard
 * per team member under the slots Info/Icon1, Info/Icon2 and so on. The team comes from npcForms
 * when that list has entries, and otherwise from cards. Closing deactivates the frame by the
 * eArenaDetailed id.
 */
using ZensaRix.Db;
using Welvavex.Logic.UData;
using System.Collections.Generic;
using UnityEngine;


//每个队伍的详细信息

namespace Welvavex.Logic.UI.Frame
{
    public class TeamDetailedPop : ZensaRix.UI.GUIFrameDefaultImpl
    {
        /// <summary>
        /// Collects each card object that ShowArenaHeadportrait creates.
        /// </summary>
        List<GameObject> lCards = new List<GameObject>();
        public TeamDetailedPop(int id) : base(id) { }

        public override void OnActive()
        {
            base.OnActive();
            //注册事件活动
            ZensaRix.UI.GUIEventMgr.funcs[(int)ZensaRix.UI.GUIFrameEventID.eArenaDetailedClose] += FormBack;

            // RefreshTeam reads rankInfo and the root directly, so both must be set before
            // activation.
            RefreshTeam();
        }

        public override void OnDeactive()
        {
            base.OnDeactive();
            ZensaRix.UI.GUIEventMgr.funcs[(int)ZensaRix.UI.GUIFrameEventID.eArenaDetailedClose] -= FormBack;

        }

        public void FormBack(GameObject go, Object obj, string command)
        {
            // The frame is closed by the fixed eArenaDetailed id, so this class is expected to be
            // registered under that id.
            ZensaRix.UI.GUIFrameMgrFactory.GetInstance().Deactive((int)ZensaRix.UI.GUIFrameID.eArenaDetailed);
        }

        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
            ZensaRix.Res.IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/ArenaBattleList/ArenaPopupWindow.prefab", this, "OnLoadFinished");
        }

        public void OnLoadFinished(string name, ZensaRix.Res.AssetRef ass)
        {

            // The prefab is instantiated at Vector3.one, and the instance becomes the root that
            // GetPath searches.
            GameObject go = Object.Instantiate(ass.Asset, Vector3.one, Quaternion.identity) as GameObject;
            SetRoot(go);
        }
        Transform GetPath(string path)
        {
            return GetRoot().transform.FindChild(path);
        }
        public void RefreshTeam()
        {
            GetPath("Title/lv_num").GetComponent<UILabel>().text = LocalUserData.GetInstance().rankInfo.level.ToString();
            GetPath("Title/name").GetComponent<UILabel>().text = LocalUserData.GetInstance().rankInfo.playerName;
            GetPath("Info/Pro1/pro").GetComponent<UILabel>().text = LocalUserData.GetInstance().rankInfo.rank;
            GetPath("Info/Pro2/pro").GetComponent<UILabel>().text = LocalUserData.GetInstance().rankInfo.force;
            // The icon goes from show_card_id to the card's hero id, to the role's icon name, with
            // "_L" added at the end.
            GetPath("Icon").GetComponent<UISprite>().spriteName = Formula_cs.GetRoleInfo(Formula_cs.GetAllCardsInfoById(LocalUserData.GetInstance().rankInfo.show_card_id).hero_id).icon_name + "_L";
            //竞技场形象,竞技场角色头像展示


            ShowArenaHeadportrait(LocalUserData.GetInstance().rankInfo);
        }


        /// <summary>
        /// 通天塔角色形象展示
        /// </summary>
        public void ShowArenaHeadportrait(ZensaRix.NetWork.playerArenaRank pArena)
        {
            // The card prefab is loaded once, synchronously, and instantiated once per team
            // member.
            ZensaRix.Res.AssetRef tempcard = ZensaRix.Res.IResFact.Inst().LoadAssetImmediately("UI/Prefab/Icon/SquareCard.prefab");
            bool isnpc = false;
            int num = 0;


            // A non-empty NPC formation wins. Otherwise the count comes from pArena.form but the
            // card data from rankInfo.cards, so cards needs at least form.Count entries.
            if (LocalUserData.GetInstance().rankInfo.npcForms != null && LocalUserData.GetInstance().rankInfo.npcForms.Count > 0)
            {
                isnpc = true;
                num = LocalUserData.GetInstance().rankInfo.npcForms.Count;
            }
            else
            {
                num = pArena.form.Count;
            }
#region 其他玩家的信息
            for (int k = 0; k < num; k++)
            {
  
                    int quality = 0;
                    int cardCamp = 0;
                    int star = 0;
                    int cardid = 0;
                quality = isnpc ? LocalUserData.GetInstance().rankInfo.npcForms[k].quality : LocalUserData.GetInstance().rankInfo.cards[k].quality;
                cardCamp = isnpc ? LocalUserData.GetInstance().rankInfo.npcForms[k].grade : LocalUserData.GetInstance().rankInfo.cards[k].grade;
                cardid = isnpc ? LocalUserData.GetInstance().rankInfo.npcForms[k].card_id : LocalUserData.GetInstance().rankInfo.cards[k].card_id;

                    // Every card gets one star, whatever its data.
                    star = 1;
                    GameObject cardobj = Object.Instantiate(tempcard.Asset, Vector3.zero, Quaternion.identity) as GameObject;
                    (cardobj.gameObject.GetComponent(typeof(CardAttrAttachPicMono)) as CardAttrAttachPicMono).SetInfo(0, star, quality, 0, cardCamp);
                    all_cards_info.all_cards_info_data card = Formula_cs.GetAllCardsInfoById(cardid);
                    lCards.Add(cardobj);
                    // The number and suit labels come from the card table entry for cardid.
                    cardobj.transform.FindChild("suit_num").GetComponent<UILabel>().text = Formula_cs.ConvertCardNumber(card.num);
                    cardobj.transform.FindChild("suit").GetComponent<UISprite>().spriteName = CardUtils.ConvertSuits4id(card.suits);
                    cardobj.transform.FindChild("Icon").GetComponent<UISprite>().spriteName = Formula_cs.GetRoleInfo(card.hero_id).icon_name + "_L";
                    UtilForFrame.ShowCardStart(cardobj, star);
                    // The card at k=0 goes under Info/Icon1; its local position and scale are then
                    // reset so it sits at that slot's origin at its own size.
                    cardobj.transform.parent = GetPath("Info/Icon" + (k + 1)).transform;
                    cardobj.transform.localPosition = Vector3.zero;
                    cardobj.transform.localScale = Vector3.one;
            }
#endregion
        }

        //android 返回键
        public override void CloseByAndroidBackBtn()
        {
            base.CloseByAndroidBackBtn();
            FormBack(null, null, string.Empty);
        }
    }

}
