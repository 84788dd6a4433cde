/*
 * Provides the card list used in battle on top of the shared role list frame, adding per-card
 * display changes and a sort order. Callers plug in two hooks: the needTakeOff delegate, which is
 * checked before each tab refresh to set isDown, and freshListener, which is notified after each
 * card is refreshed and after each card is selected. SortRoleDatas is a comparison that reads the
 * inherited selected list through IsRoleDataSelected, so selected cards sort ahead of the rest.
 */
using System.Runtime.CompilerServices;
using ZensaRix.Util;
using Welvavex.Logic.Role;
using Welvavex.Logic.UData;
using UnityEngine;

namespace Welvavex.Logic.UI.Frame
{
    using CoDef = Welvavex.Logic.Role.CoDef;
    public class RoleListForBattle : RoleListFrame
    {
        /// <summary>
        /// Callback that decides whether the next tab refresh runs with isDown set; returning true
        /// sets it.
        /// </summary>
        public delegate bool NeedTakeOff();

        /// <summary>
        /// Left null, this hook makes every refresh clear isDown.
        /// </summary>
        public NeedTakeOff needTakeOff;
        /// <summary>
        /// Optional observer; when null, card refreshes and selections are not forwarded.
        /// </summary>
        public RoleListFrameFreshListener freshListener;

        
        public RoleListForBattle(int id)
            : base(id)
        {
        }

        public override void OnActive()
        {
            base.OnActive();
            // Reseeds the selection count from the inherited selected list, so a null list counts
            // as zero.
            mNumOfSelected = selected == null ? 0: selected.Count;
            GameObject root = GetRoot();
            // Appends a suffix to the shared root object's name, so the battle variant's root can
            // be told apart from other users of the frame.
            root.name += "Battle";
        }

        public override void OnDeactive()
        {
            base.OnDeactive();
            // Drops the selection-check callback so a later activation does not reuse one from the
            // previous caller.
            onSelectItemCheckCB = null;
        }

        protected override void ReFreshTabContent(CoDef.EQuality filter_quality = CoDef.EQuality.eMax, CoDef.ESuit filter_suit = CoDef.ESuit.eMax)
        {
            // isDown is set on each refresh, before the base refresh runs, so the base class reads
            // the current answer from the delegate.
            if (needTakeOff != null && needTakeOff())
            {
                isDown = true;
            }
            else
            {
                isDown = false;
            }

            base.ReFreshTabContent(filter_quality, filter_suit);
        }

        protected override void OnRefreshItemCard(GridContentUserData userData, GameObject itemGo)
        {
            base.OnRefreshItemCard(userData, itemGo);
            // The base refresh may show these three title overlays; this variant hides each one if
            // the card prefab has it.
            Transform t = itemGo.transform.FindChild("title/SelectMask");
            if (null != t)
            {
                t.gameObject.SetActive(false);
            }

            t = itemGo.transform.FindChild("title/status");
            if (null != t)
            {
                t.gameObject.SetActive(false);
            }

            t = itemGo.transform.FindChild("title/flag");
            if (null != t)
            {
                t.gameObject.SetActive(false);
            }

            // Only selected cards get their select text replaced, using the formula helper with
            // argument 1.
            if (userData.selected)
            {
                t = itemGo.transform.FindChild("SelectMask/select_text");
                if (null != t)
                {
                    object obj = t.GetComponent(typeof (UILabel));
                    UILabel label = (obj as UILabel);
                    label.text = Formula_cs.GetCardUsedByText(1);
                }
            }

            // The listener runs last, so any changes it makes to the item are not overwritten by
            // this method.
            if (freshListener != null)
            {
                freshListener.OnFreshCardListItem(userData, itemGo);
            }
        }

        protected override void OnCardSelect(GameObject go, Object obj, string command)
        {
            base.OnCardSelect(go, obj, command);

            // The clicked object may be a child of the card, so the search walks up to the grid
            // cell that holds the card's user data.
            var uiGridContent = NGUITools.FindInParents<UIGridContent>(go);
            if (null == uiGridContent)
            {
                Logger.LogWarning("OnCardSelect content is Null!");
                return;
            }

            var userData = uiGridContent.userData as UserDataForCardList;
            if (userData == null)
            {
                Logger.LogWarning("OnCardSelect udata is null!");
                return;
            }

            // The listener gets the card's role data and the clicked object; a missing cell or
            // data only logs a warning and skips the listener.
            var rd = userData.roleData;
            if (freshListener != null)
            {

                freshListener.OnCardSelected(rd, go);
            }
        }

        //判断一个卡牌是否是已经选中的
        protected bool IsRoleDataSelected(RoleData rd)
        {
            // Cards are matched by cardListData.id, not by reference, and a role without list data
            // never counts as selected.
            if (rd == null || rd.cardListData == null)
                return false;

            for (int i = 0, imax = selected.Count; i < imax; ++i)
            {
                var u = (UserDataForCardList)selected[i];
                if (u == null)
                    continue;

                if (rd.cardListData.id == u.roleData.cardListData.id)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Orders for a descending list: returning -1 puts a first. The keys in order are:
        /// selected, can be evolved, higher quality, higher suits value, then higher number.
        /// Example: two unselected, non-evolvable cards of equal quality and suits, with numbers 1
        /// and 13. The 1 is raised to 14 and beats 13, so that card comes first.
        /// </summary>
        public int SortRoleDatas(RoleData a, RoleData b)
        {
            var iChec_A = IsRoleDataSelected(a) ? 1 : 0;
            var iChec_B = IsRoleDataSelected(b) ? 1 : 0;
            if (iChec_A > iChec_B)
                return -1;
            else if (iChec_A < iChec_B)
                return 1;

            int iCanLevelup_A = 0;
            int iCanLevelup_B = 0;
            if (Formula_cs.CardCoundBeEvolved(a))
            {
                iCanLevelup_A = 1;
            }
            if (Formula_cs.CardCoundBeEvolved(b))
            {
                iCanLevelup_B = 1;
            }

            int quality_a = a.cardListData.quality;
            int quality_b = b.cardListData.quality;

            int number_a = a.cardInfoData.number;
            int number_b = b.cardInfoData.number;
            // A number of 1 is lifted above every other value before the compare; it must happen
            // before the final number comparison.
            if (number_a == 1) number_a += 13;
            if (number_b == 1) number_b += 13;

            int suits_a = a.cardInfoData.suits;
            int suits_b = b.cardInfoData.suits;

            // Equal values at every key return 0.
            if (iCanLevelup_A > iCanLevelup_B)
            {
                return -1;
            }
            else if (iCanLevelup_A == iCanLevelup_B)
            {
                if (quality_a > quality_b)
                {
                    return -1;
                }
                else if (quality_a == quality_b)
                {
                    if (suits_a > suits_b)
                    {
                        return -1;
                    }
                    else if (suits_a == suits_b)
                    {
                        if (number_a > number_b)
                        {
                            return -1;
                        }
                        else if (number_a == number_b)
                        {
                            return 0;
                        }
                        else
                        {
                            return 1;
                        }
                    }
                    else
                    {
                        return 1;
                    }
                }
                else
                {
                    return 1;
                }
            }
            else
            {
                return 1;
            }
        }
    }
}
