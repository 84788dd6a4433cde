/*
 * Shows a detail pop-up for one item described by para, choosing labels and a card widget by
 * para.item_type. Show casts para to the subtype that matches the type, writes the localized name
 * and explanation, builds a card under the Icon node and hides that card's Label child. Equipment
 * and equipment fragments also fill the Equit_Info panel, which each other known type hides. A
 * final step fills the daily text only for the check-in frame. The prefab loads synchronously in
 * OnLoadAsset, and the close event subscribed in OnActive releases all modal frames.
 */
using UnityEngine;
using ZensaRix;
using ZensaRix.MLan;
using ZensaRix.Util;
using Welvavex.Logic.UI.MonoHandler;

namespace Welvavex.Logic.UI.Frame
{
    public class PopUpWinFrame : ZensaRix.UI.GUIFrameDefaultImpl
    {
        /// <summary>
        /// Child paths inside the Popup_Window prefab, relative to the frame root. Each must match
        /// the prefab hierarchy: otherwise Transform.Find returns null and the following
        /// .gameObject access throws.
        /// </summary>
        public const string LV   = "Title/lv";
        public const string LV_NUM = "Title/lv_num";
        public const string NAME = "Title/name";

        public const string DAILY_TEXT = "Text/daily_text";
        public const string EXPLAIN_TEXT = "Text/explan_text";

        public const string ICON     = "Icon";

        public const string EQUIP_INFO = "Equit_Info";

        public const string PRO1 = "Equit_Info/Pro1/pro";
        public const string PRO2 = "Equit_Info/Pro2/pro";
        public const string PRO3 = "Equit_Info/Pro3/pro";
        public const string PRO4 = "Equit_Info/Pro4/pro";

        public const string CLOSE_BTN = "Button/CloseBtn";

        /// <summary>
        /// Must be set before activation, because Show reads it without a null check. Its concrete
        /// class must match item_type, since each branch casts to the subtype that type implies.
        /// </summary>
        public Welvavex.Logic.UI.MonoHandler.PressParaBase para;

        public PopUpWinFrame(int id) : base(id)
        {
           
        }
       public override void OnRelease()
        {
            base.OnRelease();  //This Sentence Must In The End
        }
        public override void OnActive()
        {
            base.OnActive();

            //注册close事件
            ZensaRix.UI.GUIEventMgr.funcs[(int)ZensaRix.UI.GUIFrameEventID.eClosePopUpTextWin] += OnClose;
            // Subscribes once per activation. It pairs with the removal in OnDeactive, or OnClose
            // would be attached more than once.
            Show();
        }
        public override void OnDeactive()
        {
            //反注册close事件
            ZensaRix.UI.GUIEventMgr.funcs[(int)ZensaRix.UI.GUIFrameEventID.eClosePopUpTextWin] -= OnClose;
            base.OnDeactive();
        }

        /// <summary>
        /// 显示帧
        /// </summary>
        public void Show()
        {
            // Both ids stay 0 for an unrecognized type. Each known branch overwrites them from its
            // own data.
            int use_id = 0;
            int des_id = 0;
            // Icon is the parent node that every branch hands to a UICommonUtil card builder.
            GameObject item = GetRoot().transform.Find(ICON).gameObject;

            //根据类型来显示各个框体
            if (para.item_type == UData.EIDType.eIDTypeHeroCard)
            {
                // Hero cards keep the LV caption and show the card's level, while soul, soldier,
                // rune, material and item cards blank both level labels.
                GetRoot().transform.Find(EQUIP_INFO).gameObject.SetActive(false);
                use_id = ((PressParaHeroCard)para)._data.name;
                des_id = ((PressParaHeroCard)para)._data.description;
                GetRoot().transform.Find(NAME).gameObject.GetComponent<UILabel>().text    = MLangMgr.Inst().GetText(use_id);
                GetRoot().transform.Find(LV_NUM).gameObject.GetComponent<UILabel>().text  = ((PressParaHeroCard)para)._data.level.ToString();
                // Unlike the other branches, this explanation lookup uses GetTextById with an
                // extra string argument.
                GetRoot().transform.Find(EXPLAIN_TEXT).gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetTextById(des_id, " &&");

                GameObject card = UICommonUtil.MakeHeroCard(((PressParaHeroCard)para)._data, item);
                // Every branch hides the built card's Label child, and NAME carries the text
                // instead.
                card.transform.FindChild("Label").gameObject.SetActive(false);
            }
            else if (para.item_type == UData.EIDType.eIDTypeHeroSoulCard)//激活碎片
            {
                GetRoot().transform.Find(EQUIP_INFO).gameObject.SetActive(false);
                GetRoot().transform.Find(LV).gameObject.GetComponent<UILabel>().text = string.Empty;
                GetRoot().transform.Find(LV_NUM).gameObject.GetComponent<UILabel>().text = string.Empty;

                use_id = ((PressParaHeroSoulCard)para)._data.name;
                des_id = ((PressParaHeroSoulCard)para)._data.description;

                GetRoot().transform.Find(NAME).gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetText(use_id);
                GetRoot().transform.Find(EXPLAIN_TEXT).gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetText(des_id);
                // para.item_num is passed to the soul, soldier and rune builders only. The hero,
                // equipment, fragment and item builders get no count.
                GameObject heroCard = UICommonUtil.MakeSoulCard(((PressParaHeroSoulCard)para)._data, para.item_num, item,true);
                heroCard.transform.FindChild("Label").gameObject.SetActive(false);
            }
            else if (para.item_type == UData.EIDType.eIDTypeSoldierCard)//战兵卡
            {
                GetRoot().transform.Find(EQUIP_INFO).gameObject.SetActive(false);
                GetRoot().transform.Find(LV).gameObject.GetComponent<UILabel>().text = string.Empty;
                GetRoot().transform.Find(LV_NUM).gameObject.GetComponent<UILabel>().text = string.Empty;

                bool isEnemy = ((PressParaSoldierCard)para).isEnemy;

                // Enemy soldiers take their name and description from the role_info row found by
                // the card's hero_id, while friendly ones use the card's own fields. The same flag
                // is passed on to MakeSoldierCard.
                if (isEnemy)
                {
                    //敌人需要特殊处理
                    ZensaRix.Db.role_info.role_info_data role_info = Logic.UData.Formula_cs.GetRoleInfo(((PressParaSoldierCard)para)._data.hero_id);
                    use_id = role_info.role_name;
                    des_id = role_info.role_describe;
                }
                else
                {
                    ZensaRix.Db.all_cards_info.all_cards_info_data all_cards_data = ((PressParaSoldierCard)para)._data;
                    use_id = all_cards_data.name;
                    des_id = all_cards_data.description;
                }

                GetRoot().transform.Find(NAME).gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetText(use_id );
                GetRoot().transform.Find(EXPLAIN_TEXT).gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetText(des_id);

                GameObject heroCard = UICommonUtil.MakeSoldierCard(((PressParaSoldierCard)para)._data, para.item_num, item, isEnemy, true);
                heroCard.transform.FindChild("Label").gameObject.SetActive(false);
            }
            else if (para.item_type == UData.EIDType.eIDTypeEquipment)
            {
                // Equipment keeps Equit_Info visible and shows a fixed level of "1" rather than a
                // value from the data.
                use_id = ((PressParaEquip)para)._data.name;
                des_id = ((PressParaEquip)para)._data.description;

                string name = MLangMgr.Inst().GetText(use_id);
                GetRoot().transform.Find(NAME).gameObject.GetComponent<UILabel>().text = name;
                GetRoot().transform.Find(LV_NUM).gameObject.GetComponent<UILabel>().text = "1";
                name = MLangMgr.Inst().GetText(des_id);                
                GetRoot().transform.Find(EXPLAIN_TEXT).gameObject.GetComponent<UILabel>().text = name;


                #region     属性             
                // The panel's EquipCardMono gets a new EquipData built from the equipment_list row
                // that matches this equip info. Fresh runs before the data is assigned, then
                // FreshCard redraws from it.
                EquipCardMono ss = GetRoot().transform.FindChild(EQUIP_INFO).GetComponent(typeof(EquipCardMono)) as EquipCardMono;
                ZensaRix.Db.equipment_list.equipment_list_data equiplist = Logic.UData.Formula_cs.GetEquipListByEquipInfo(((PressParaEquip)para)._data);

                Logic.UData.EquipData mydata = new Logic.UData.EquipData(equiplist, 2);
                mydata.Fresh();
                ss.mData = mydata;
                ss.FreshCard();
                #endregion



                // The square card is built from para.item, not from _data.
                GameObject equipcard = UICommonUtil.MakeEquipCardSquare( ((PressParaEquip)para).item, item);
                equipcard.transform.FindChild("Label").gameObject.SetActive(false);
            }
            else if (para.item_type == UData.EIDType.eIDTypeEquipFrag)
            {
                PressParaEquipFrag newpara = (PressParaEquipFrag)para;
                use_id = newpara._data.name;
                des_id = newpara._data.description;



                GetRoot().transform.Find(NAME).gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetText(use_id);
                GetRoot().transform.Find(LV_NUM).gameObject.GetComponent<UILabel>().text = "1";
                GetRoot().transform.Find(EXPLAIN_TEXT).gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetText(des_id);



                #region     属性             
                FragCardMono ss = GetRoot().transform.FindChild(EQUIP_INFO).GetComponent(typeof(FragCardMono)) as FragCardMono;

                // Fragment data is seeded from a cellMap carrying the item's id and count.
                // InitPropInfoById then loads its properties before the FragCardMono is given the
                // data and redrawn.
                Logic.UData.FragData mydata = new Logic.UData.FragData(new ZensaRix.NetWork.cellMap() 
                { id = newpara.item.item_id, num = newpara.item.num
                }, 3);
                mydata.InitPropInfoById(newpara.item.item_id);
                ss.mData = mydata;
                ss.FreshCard();
                #endregion



                GameObject Fragcard = UICommonUtil.MakeEquipFragSquare(newpara.item, item);
                Fragcard.transform.FindChild("Label").gameObject.SetActive(false);
            }
            else if (para.item_type == UData.EIDType.eIDTypeRune)
            {
                GetRoot().transform.Find(EQUIP_INFO).gameObject.SetActive(false);
                GetRoot().transform.Find(LV).gameObject.GetComponent<UILabel>().text = string.Empty;
                GetRoot().transform.Find(LV_NUM).gameObject.GetComponent<UILabel>().text = string.Empty;

                use_id = ((PressParaRune)para)._data.name;
                des_id = ((PressParaRune)para)._data.des;

                GetRoot().transform.Find(NAME).gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetText(use_id);
                GetRoot().transform.Find(EXPLAIN_TEXT).gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetText(des_id);
                GameObject gem_pro = UICommonUtil.MakeRuneSquareCard(((PressParaRune)para).item_id, ((PressParaRune)para).item_num, item, true);
                gem_pro.transform.FindChild("Label").gameObject.SetActive(false);
            }
            else if (para.item_type == UData.EIDType.eMaterial || para.item_type==UData.EIDType.eDrawings)
            {
                // Materials and drawings share this branch, so both must arrive as
                // PressMaterialItem.
                GetRoot().transform.Find(EQUIP_INFO).gameObject.SetActive(false);
                GetRoot().transform.Find(LV).gameObject.GetComponent<UILabel>().text = string.Empty;
                GetRoot().transform.Find(LV_NUM).gameObject.GetComponent<UILabel>().text = string.Empty;


                use_id = ((PressMaterialItem)para)._data.name;
                des_id = ((PressMaterialItem)para)._data.description;

                GetRoot().transform.Find(NAME).gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetText(use_id);
                GetRoot().transform.Find(EXPLAIN_TEXT).gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetText(des_id);
                GameObject materialcard = UICommonUtil.MakeItemSquare(((PressMaterialItem)para).item, item);
                materialcard.transform.FindChild("Label").gameObject.SetActive(false);
            }
            else if (para.item_type == UData.EIDType.eIDTypeItem)
            {
                GetRoot().transform.Find(EQUIP_INFO).gameObject.SetActive(false);
                GetRoot().transform.Find(LV).gameObject.GetComponent<UILabel>().text = string.Empty;
                GetRoot().transform.Find(LV_NUM).gameObject.GetComponent<UILabel>().text = string.Empty;

                // PressItem reads the des field, as PressParaRune does, where the other types read
                // description.
                use_id = ((PressItem)para)._data.name;
                des_id = ((PressItem)para)._data.des;

                GetRoot().transform.Find(NAME).gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetText(use_id);
                GetRoot().transform.Find(EXPLAIN_TEXT).gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetText(des_id);
                GameObject itemcard = UICommonUtil.MakeItemSquare(((PressItem)para).item, item);
                itemcard.transform.FindChild("Label").gameObject.SetActive(false);
            }
            else
            {
                // An unrecognized type only logs, so the labels, Equit_Info and Icon keep their
                // earlier content. The daily text below is still set.
                ZensaRix.Util.LoggerFactory.GetInstance().LogError("PopUpWinFrame : UnKown Type !!!");
            }

            //非签到时不显示该文字
            if (para.frame_type != ZensaRix.UI.GUIFrameID.eCheckInFrame)
            {
                // Outside the check-in frame the daily line is blanked. Inside it, a fixed text id
                // is formatted with para.check_index.
                GetRoot().transform.Find(DAILY_TEXT).gameObject.GetComponent<UILabel>().text = string.Empty;
            }
            else
            {
                //根据ID和奖励类型显示签到奖励信息
                GetRoot().transform.Find(DAILY_TEXT).gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetTextById(101109, para.check_index.ToString());
            }

          
        }
        
        /// <summary>
        /// 关闭框体,关闭当前模态框体
        /// </summary>
        void OnClose(GameObject go, System.Object obj, string command)
        {
            // Releases every modal frame, not only this pop-up.
            ZensaRix.UI.GUIFrameMgrFactory.GetInstance().ReleaseAllModal();
        }

        public override void OnLoadAsset()
        {
            base.OnLoadAsset();

            // The asset loads synchronously and goes straight to OnLoadFinished with an empty
            // name, so the root is set before OnLoadAsset returns.
            OnLoadFinished(string.Empty, ZensaRix.Res.IResFact.Inst().LoadAssetImmediately
                (
                "UI/Prefab/Layer_Background/Popup_Window.prefab",
                true
                ));
        }
        protected virtual void OnLoadFinished(string name, ZensaRix.Res.AssetRef asset)
        {
            // The name argument is ignored, and only the loaded asset is instantiated through the
            // base helper.
            GameObject root = InstantiateFrame(asset.Asset);
            SetRoot(root);
        }
    }
}
