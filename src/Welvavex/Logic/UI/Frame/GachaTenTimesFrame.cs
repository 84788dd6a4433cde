/*
 * Shows the result of a ten-draw gacha. Each activation sends the draw request of type
 * tenTimesType; on success every drawn item is laid on its own card slot, and on failure the
 * previous frame comes back. Each card is built for its item kind through the callbacks passed to
 * Formula_cs.GetItemDataByID, then placed inside its slot. The back button is hooked on activation
 * and unhooked on deactivation.
 */
using System.Collections.Generic;
using UnityEngine;
using ZensaRix.UI;
using ZensaRix.NetWork;
using ZensaRix.Event;
using ZensaRix.Db;
using Welvavex.Logic.UData;
using Welvavex.Logic.Util;

namespace Welvavex.Logic.UI.Frame
{
    /// <summary>
    /// The ten-draw gacha screen. GachaFrame sets tenTimesType, the draw's command (6: gold, 7:
    /// gems, as EGachaType counts them), before it opens the screen; back closes it.
    /// </summary>
    public class GachaTenTimesFrame : CommonFrame
    {
        public int tenTimesType = 0;

        public GachaTenTimesFrame(int id) : base(id)
        {
            this.prefabPath = "UI/Prefab/Layer_Background/GachaTenTimes.prefab";
        }

        public override void OnActive()
        {
            base.OnActive();
            GUIEventMgr.funcs[(int)GUIFrameEventID.eGachaTenTimesBack] += FormBack;
            // The request is sent on every activation, so reopening the frame makes a new draw.
            SendReqMsg();
        }

        public override void OnDeactive()
        {
            base.OnDeactive();
            GUIEventMgr.funcs[(int)GUIFrameEventID.eGachaTenTimesBack] -= FormBack;
        }

        /// <summary>
        /// The screen stays blocked until the reply arrives; a failed draw goes back to the gacha.
        /// </summary>
        void SendReqMsg()
        {
            UIUtil.BlockScreenForWaiting(true, EEvent_WaitingBlockState.eDelayCard);
            CTSgacha10 ctsMsg = new CTSgacha10();
            ctsMsg.GachaType = tenTimesType;
            SocketClient.ShareInstance().SendMsg(ctsMsg, (jd) =>
            {
                // Unblocked before either branch runs, so both outcomes leave the screen usable.
                UIUtil.BlockScreenForWaiting(false, EEvent_WaitingBlockState.eDelayCard);
                STCgacha10 stc = new STCgacha10();
                stc.Parse(jd);
                if (stc.code == ErrorCode.OK)
                {
                    // As the gacha box shows its draws: the first item of each draw, on card 1 on.
                    for (int i = 0; i < stc.Items.Count; i++)
                    {
                        ShowCard(stc.Items[i].items[0], i + 1);
                    }
                }
                else
                {
                    // BackFrame runs before the error hint is dispatched.
                    GUIFrameMgrFactory.GetInstance().BackFrame();
                    EventSystem.Instance().DispatchEvent("nethint", stc.code);
                }
            });
        }

        /// <summary>
        /// Draws the item on card idxCard as the single draw's GachaFrame.ShowCard does.
        /// </summary>
        private void ShowCard(itemInfo aItemInfo, int idxCard)
        {
            GameObject go = GetRoot();
            if (null == go)
            {
                return;
            }
            // If a slot is missing, for example GachaCard11 for an eleventh item, that card is
            // silently skipped.
            Transform cardRootGo = go.transform.Find("GachaCard" + idxCard + "/CardItem");
            if (null == cardRootGo)
            {
                return;
            }
            // Old cards from an earlier draw go first.
            for (int i = cardRootGo.childCount - 1; i >= 0; i--)
            {
                GameObject.Destroy(cardRootGo.GetChild(i).gameObject);
            }
            GameObject card = null;
            // Each callback builds one kind of item, and GetItemDataByID decides which one runs.
            // Whichever runs assigns card for the placement below. The last argument is null.
            Formula_cs.GetItemDataByID(aItemInfo.item_id, (obj) =>
            {
                all_cards_info.all_cards_info_data cardInfoData = Formula_cs.GetAllCardsInfoByIdFromDB(aItemInfo.item_id);
                // Soldier cards are built from the army id and the drawn count. Every other card
                // kind goes through role data.
                if (cardInfoData.card_type == (int)EItemType.eSoldierCard)
                {
                    SoldierCardData cardData = new SoldierCardData();
                    cardData.id = cardInfoData.army_id;
                    cardData.num = aItemInfo.num;
                    card = UICommonUtil.MakeSoldierCard(cardData, cardRootGo.gameObject);
                }
                else
                {
                    RoleData rd = Formula_cs.GetRoleDataByCardInfo(cardInfoData, aItemInfo);
                    if (cardInfoData.card_type == (int)EItemType.eSoulCard)
                    {
                        // For soul cards, the drawn count is shown as soul_num.
                        rd.cardListData.soul_num = aItemInfo.num;
                    }
                    card = UICommonUtil.MakeCardSoul(rd, cardRootGo.gameObject, true);
                    // Role cards have their progress bar hidden and their select text cleared.
                    card.transform.FindChild("progress_bar").gameObject.SetActive(false);
                    card.transform.FindChild("SelectMask/select_text").gameObject.GetComponent<UILabel>().text = string.Empty;
                }
            },
            (obj) => { card = UICommonUtil.MakeEquipCard(aItemInfo.item_id, cardRootGo.gameObject); },
            (obj) => { card = UICommonUtil.MakeRuneCard(aItemInfo.item_id, aItemInfo.num, cardRootGo.gameObject); },
            (obj) => { card = UICommonUtil.MakeEquipFragCard(aItemInfo.item_id, aItemInfo.num, cardRootGo.gameObject); },
            (obj) => { card = UICommonUtil.MakeItemCard(aItemInfo.item_id, aItemInfo.num, cardRootGo.gameObject); },
            (obj) =>
            {
                // The two blueprint kinds both reuse the material card. They differ only in the
                // type set on a new itemInfo copy of the drawn item.
                card = UICommonUtil.MakeMaterialItemCard(new itemInfo() { item_id = aItemInfo.item_id, num = aItemInfo.num, type = (int)EItemType.eBulePrintItem }, cardRootGo.gameObject);
            },
            (obj) =>
            {
                card = UICommonUtil.MakeMaterialItemCard(new itemInfo() { item_id = aItemInfo.item_id, num = aItemInfo.num, type = (int)EItemType.eBulePrintPlan }, cardRootGo.gameObject);
            },
            null);
            // The card is placed only if a callback assigned it before GetItemDataByID returned.
            if (card != null)
            {
                card.transform.localPosition = new Vector3(0, 0, -60);
                card.transform.localScale = Vector3.one;
            }
        }
    }
}
