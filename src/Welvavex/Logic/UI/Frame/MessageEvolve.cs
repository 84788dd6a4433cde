/*
 * Shows a before-and-after comparison for a hero card's evolution. It covers name, fight power,
 * HP, attack, both defences, portrait and the quality and grade frame. Callers fill the public
 * fields and then activate the frame. OnActive subscribes the close handler and calls RefInfo,
 * which writes the fields into the "UP" section of the prefab at
 * GUIFrameConstant.MessageBoxUpPath. Unlike the other message frames, this one loads its prefab
 * synchronously, so the root exists as soon as OnLoadAsset returns.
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
    public class MessageEvolve : GUIFrameDefaultImpl
    {
        /// <summary>
        /// Card stats before the evolution. RefInfo reads HP, attacks, defences, quality, grade and
        /// hero_id from it.
        /// </summary>
        public card_list.card_list_data oldData;
        /// <summary>
        /// Card stats after the evolution. The portrait still comes from oldData.hero_id, so both
        /// sides show the same hero.
        /// </summary>
        public card_list.card_list_data newData;
        /// <summary>
        /// Only roleHeroInfo.common_atk_type is read. It decides whether physical or magic attack
        /// is shown.
        /// </summary>
        public RoleData roleData;
        public int oldForce;
        public int newForce;
        /// <summary>
        /// A text ID, not a string. It is resolved through MLangMgr, and the same result goes on
        /// both the before and after name labels.
        /// </summary>
        public int name;

        public MessageEvolve(int id)
            : base(id)
        {

        }

        public override void OnActive()
        {
            base.OnActive();
            GUIEventMgr.funcs[(int)GUIFrameEventID.eMessagePromptClose] += this.OnBack;
            RefInfo();
        }

        public override void OnDeactive()
        {
            GUIEventMgr.funcs[(int)GUIFrameEventID.eMessagePromptClose] -= this.OnBack;
            base.OnDeactive();
        }

        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
            // LoadAssetImmediately returns the asset directly, so OnLoadFinished is called inline
            // with an empty name instead of being passed as a callback.
            OnLoadFinished(string.Empty, IResFact.Inst().LoadAssetImmediately(GUIFrameConstant.MessageBoxUpPath, true));
        }

        private void OnLoadFinished(string name, AssetRef asset) 
        {
            // Adds a reference to the loaded asset before instantiating it. This keeps the prefab
            // counted as in use while the frame's copy exists.
            asset.AddRef();
            GameObject frameObj = InstantiateFrame(asset.Asset);
            SetRoot(frameObj);
        }

        public void OnBack(GameObject go, Object obj, string command)
        {
            GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eMessageEvolve, true);
        }

        public void RefInfo()
        {
            // Turns on the "UP" section of the shared MessageBoxUpPath prefab, which also contains
            // the "Add" section that MessageSoldier uses.
            GetRoot().transform.FindChild("UP").gameObject.SetActive(true);
            GetRoot().transform.FindChild("UP/Label_name_befor").GetComponent<UILabel>().text = MLangMgr.Inst().GetText(name);
            GetRoot().transform.FindChild("UP/Label_name_after").GetComponent<UILabel>().text = MLangMgr.Inst().GetText(name);
            GetRoot().transform.FindChild("UP/Label1/fight_num1").GetComponent<UILabel>().text = oldForce.ToString();
            GetRoot().transform.FindChild("UP/Label1/fight_num2").GetComponent<UILabel>().text = newForce.ToString();
            GetRoot().transform.FindChild("UP/Label5/general_life3_num1").GetComponent<UILabel>().text = oldData.hp.ToString();
            GetRoot().transform.FindChild("UP/Label5/general_life3_num2").GetComponent<UILabel>().text = newData.hp.ToString();
            int attr1 = 0;
            int attr2 = 0;
            // A type of 1 shows ph_atk, and any other value, including 0, shows mg_atk. The same
            // choice applies to the old and new cards.
            if (roleData.roleHeroInfo.common_atk_type == 1)
            {
                attr1 = oldData.ph_atk;
                attr2 = newData.ph_atk;
            }
            else
            {
                attr1 = oldData.mg_atk;
                attr2 = newData.mg_atk;
            }
            GetRoot().transform.FindChild("UP/Label2/act_num1").GetComponent<UILabel>().text = attr1.ToString();
            GetRoot().transform.FindChild("UP/Label2/act_num2").GetComponent<UILabel>().text = attr2.ToString();
            GetRoot().transform.FindChild("UP/Label3/general_def3_num1").GetComponent<UILabel>().text = oldData.ph_def.ToString();
            GetRoot().transform.FindChild("UP/Label3/general_def3_num2").GetComponent<UILabel>().text = newData.ph_def.ToString();
            GetRoot().transform.FindChild("UP/Label4/general_mdef3_num1").GetComponent<UILabel>().text = oldData.mg_def.ToString();
            GetRoot().transform.FindChild("UP/Label4/general_mdef3_num2").GetComponent<UILabel>().text = newData.mg_def.ToString();
            // The icon name is looked up from the hero's role info and reused for both portraits.
            string icon = UtilForFrame.GetRoleHeadIconByBasicAvatar(Formula_cs.GetRoleInfo(oldData.hero_id).icon_name, UtilForFrame.EHeadIconSize.eLarge);
            GetRoot().transform.FindChild("UP/Photo/Icon1").GetComponent<UITextureWrap>().textureFileName = icon;
            GetRoot().transform.FindChild("UP/Photo/Icon2").GetComponent<UITextureWrap>().textureFileName = icon;
            // Only quality and grade are passed to the frame decoration. The other arguments are
            // fixed at 0.
            GetRoot().transform.FindChild("UP/Photo/photo1").GetComponent<CardAttrAttachPicMono>().SetInfo(0, 0, oldData.quality, 0, oldData.grade);
            GetRoot().transform.FindChild("UP/Photo/photo2").GetComponent<CardAttrAttachPicMono>().SetInfo(0, 0, newData.quality, 0, newData.grade);
        }



    }



}
