/*
 * Shows a before-and-after comparison for a hero's troop upgrade. It covers troop name, fight
 * power, total HP, total attack, troop icon and member count. Callers set the card data, role data
 * and fight values, and then activate the frame. OnActive calls RefInfo and then subscribes the
 * close handler. RefInfo hides the "UP" section of the shared MessageBoxUpPath prefab, shows its
 * "Add" section, and turns per-member stats into troop totals with GetSoldierValue.
 */
using ZensaRix.Db;
using ZensaRix.MLan;
using ZensaRix.Res;
using UnityEngine;
using ZensaRix.Util;
using ZensaRix.UI;
using Welvavex.Logic.UData;

namespace Welvavex.Logic.UI.Frame
{
    public class MessageSoldier : GUIFrameDefaultImpl
    {
        public card_list.card_list_data oldData;
        public card_list.card_list_data newData;
        /// <summary>
        /// Provides roleArmyInfo for the troop name and icon, and roleHeroInfo.common_atk_type for
        /// the choice of attack stat.
        /// </summary>
        public RoleData roleData;
        public int oldForce;
        public int newForce;

        public MessageSoldier(int id)
            : base(id)
        {

        }

        public override void OnActive()
        {
            base.OnActive();
            RefInfo();
            GUIEventMgr.funcs[(int)GUIFrameEventID.eMessagePromptClose] += this.OnBack;

        }

        public override void OnDeactive()
        {
            GUIEventMgr.funcs[(int)GUIFrameEventID.eMessagePromptClose] -= this.OnBack;
            base.OnDeactive();
        }
        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
            // Loads asynchronously and names the callback by string, so GetRoot is only valid
            // after OnLoadFinished has run.
            IResFact.Inst().LoadAssetAsync(GUIFrameConstant.MessageBoxUpPath, this, "OnLoadFinished", true);
        }
        private void OnLoadFinished(string name, AssetRef asset)
        {
            // Adds a reference to the asset before instantiating it, in the same way as
            // MessageEvolve.
            asset.AddRef();
            GameObject frameObj = InstantiateFrame(asset.Asset);
            SetRoot(frameObj);
        }

        public void OnBack(GameObject go, Object obj, string command)
        {
            GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eMessageSoldier, true);
        }

        public void RefInfo()
        {
            // Hides the hero-evolution section of the shared prefab so that only the troop section
            // is visible.
            GetRoot().transform.FindChild("UP").gameObject.SetActive(false);
            GetRoot().transform.FindChild("Add").gameObject.SetActive(true);
            GetRoot().transform.FindChild("Add/Label_name").GetComponent<UILabel>().text = MLangMgr.Inst().GetText(roleData.roleArmyInfo.role_name);
            GetRoot().transform.FindChild("Add/Label3/fight_num1").GetComponent<UILabel>().text = oldForce.ToString();
            GetRoot().transform.FindChild("Add/Label3/fight_num2").GetComponent<UILabel>().text = newForce.ToString();
            // HP is per-member HP times member_num. For example, am_hp 120 with 5 members shows
            // 600, and the old and new sides each use their own member count.
            GetRoot().transform.FindChild("Add/Label2/hp_num1").GetComponent<UILabel>().text = GetSoldierValue(oldData.am_hp, oldData.member_num).ToString();
            GetRoot().transform.FindChild("Add/Label2/hp_num2").GetComponent<UILabel>().text = GetSoldierValue(newData.am_hp, newData.member_num).ToString();
            int attr1 = 0;
            int attr2 = 0;
            // The attack type comes from the hero, not the troop. A type of 1 picks am_ph_atk, and
            // anything else picks am_mg_atk, before both are scaled by member count.
            if (roleData.roleHeroInfo.common_atk_type == 1)
            {
                attr1 = oldData.am_ph_atk;
                attr2 = newData.am_ph_atk;
            }
            else
            {
                attr1 = oldData.am_mg_atk;
                attr2 = newData.am_mg_atk;
            }
            GetRoot().transform.FindChild("Add/Label4/privates_num1").GetComponent<UILabel>().text = GetSoldierValue(attr1, oldData.member_num).ToString();
            GetRoot().transform.FindChild("Add/Label4/privates_num2").GetComponent<UILabel>().text = GetSoldierValue(attr2, newData.member_num).ToString();
            // Only one troop icon slot is filled, unlike the two hero portraits in MessageEvolve.
            string icon = UtilForFrame.GetSoldierHeadIconByIconName(roleData.roleArmyInfo.icon_name);
            GetRoot().transform.FindChild("Add/Photo/Icon1").GetComponent<UITextureWrap>().textureFileName = icon;
            GetRoot().transform.FindChild("Add/Label5/arms_num1").GetComponent<UILabel>().text = oldData.member_num.ToString();
            GetRoot().transform.FindChild("Add/Label5/arms_num2").GetComponent<UILabel>().text = newData.member_num.ToString();
        }

        /// <summary>
        /// Returns the plain int product of a per-member value and a member count. A count of 0
        /// gives 0, and the multiplication has no guard against overflow.
        /// </summary>
        public int GetSoldierValue(int value1, int num)
        {
            return value1 * num;
        }


    }
}
