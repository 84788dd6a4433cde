using System;
using ZensaRix.Db;
using ZensaRix.MLan;
using ZensaRix.Res;
using ZensaRix.UI;
using Welvavex.Logic.UData;
using UnityEngine;
using SimpleJson;
using Welvavex.Logic.UI;
using ZensaRix.Event;
using ZensaRix.NetWork;
using Welvavex.Logic.Util;
using ZensaRix.Time;
using Welvavex.Logic.UI.Frame;

namespace Welvavex.Logic.UI.Frame
{
    /// <summary>
    /// Tutorial frame showing one hero card. Role data comes from rd, or role 1 of the local user
    /// when rd is unset when the frame opens.
    /// </summary>
    public class NoviceTeachingCardFrame : GUIFrameDefaultImpl
    {
        public const string CARD_ROOT = "property/Right/root/3D/cut02_font/CH_guide";



        public RoleData rd = null;
        public bool is_show_mode = false;
        GameObject hero = null;
        string bundleName;

        int timerId = 0;
        public NoviceTeachingCardFrame(int id) : base(id) { }
        public override void OnActive()
        {
            base.OnActive();

            InitUI();

            this.GetRoot().GetComponent<BtnMonoHandler>().eventID = GUIFrameEventID.eNone;
            EnableCollider();

        }

        /// <summary>
        /// Clears any previous model first so only one hero hangs under the card root. Ids without
        /// the "_3D" suffix are rebuilt as "CH_" plus the second "_"-separated part plus "_3D",
        /// e.g. "XX_abc_y" gives "CH_abc_3D". The bundle is still requested by the original path,
        /// under that rebuilt name.
        /// </summary>
        public virtual void showHero(string role3dPath)
        {

            ClearHero();
            this.bundleName = role3dPath;
            // An id with no "_" makes arr one element long, so arr[1] throws here.
            if (!role3dPath.EndsWith("_3D")) {
                string[] arr = bundleName.Split('_');
                this.bundleName = "CH_" + arr[1] + "_3D";
            }

            DownloadManager.Instance.LoadBundle(role3dPath, bundleName, Onload3DFinish);
        }

        /// <summary>
        /// Callback for the loaded hero bundle. It rotates the card root to 141.7 degrees about Y,
        /// replaces any current hero with the new instance and links its animation to the card's
        /// curve player.
        /// </summary>
        void Onload3DFinish(string str, object obj)
        {
            GameObject card = GetRoot().transform.FindChild(NoviceTeachingCardFrame.CARD_ROOT).gameObject;

            Quaternion rot = Quaternion.identity;
            rot.eulerAngles = new Vector3(0, 141.7f, 0);
            card.transform.localRotation = rot;

            // Clears again because a second showHero may finish after the first, and the earlier
            // instance would otherwise stay under the card.
            ClearHero();
            hero = LGameObject.Instantiate(obj as UnityEngine.Object) as GameObject;
            // The NavMeshAgent is removed so the display copy never tries to join navigation.
            UnityEngine.NavMeshAgent agent = hero.GetComponent<UnityEngine.NavMeshAgent>();
            if (agent != null)
                GameObject.Destroy(agent);
            GameObject.Destroy(hero.GetComponent<UnityEngine.NavMeshAgent>());

            // Zeroed local transform keeps the model on the card anchor, whatever pose the prefab
            // carried.
            hero.transform.parent = card.transform;
            hero.transform.localScale = Vector3.one;
            hero.transform.localPosition = Vector3.zero;
            hero.transform.localRotation = Quaternion.identity;
            hero.SetActive(true);

            #region play voice

            EffectPlayCenter.GetInstance().PlayAudio(rd.roleHeroInfo.line_rush, 1, true);

            #endregion
			float scale = 1f;
            hero.transform.localScale = new Vector3(scale, scale, scale);
            // The renderer queue and layer follow this frame's layer index so the model draws
            // together with the frame's UI.
            GameObjectExtension.SetRedererQAndLayer(hero, GetLayerIndex());
            PlayAnimForAnimCurve script=card.GetComponent<PlayAnimForAnimCurve>();
            // Expects a child named "Root" with an Animation; a model without one throws here.
            script.animOwner = hero.transform.Find("Root").gameObject.GetComponent<Animation>(); 
           
        }
		
        /// <summary>
        /// Fills every label and sprite from rd, then sets the quality background and starts the
        /// model load last, since those read the same data.
        /// </summary>
        void InitUI()
        {
            if (rd == null)
            {
                // With no role assigned, falls back to dictionary key 1; that key must exist or
                // the lookup throws.
                rd = LocalUserData.GetInstance().roleDatasDic[1];
            }
            
            GetRoot().transform.FindChild("property/Left/root/hero_title").gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetText(rd.roleHeroInfo.title);
            GetRoot().transform.FindChild("property/Left/root/Label_PlayerName").gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetText(rd.roleHeroInfo.role_name);
            //角色头像

            GetRoot().transform.FindChild("property/Right/root/Icon/Icon").gameObject.GetComponent<UISprite>().spriteName = UtilForFrame.GetRoleHeadUISpriteByBasicAvatar(rd.roleHeroInfo.icon_name, UtilForFrame.EHeadIconSize.eLarge);

            CardAttrAttachPicMono cardAttrAttachPicMono = GetRoot().transform.FindChild("property/Right/root/Icon").GetComponent<CardAttrAttachPicMono>();

            cardAttrAttachPicMono.SetInfo(0, 0, rd.cardListData.quality, 0, rd.cardListData.grade);

            // The career state is applied both to the icon and to its parent root, each only if
            // the handler is present.
            EquipUnderHandler bg = root.transform.Find("property/Right/root/Icon").GetComponent(typeof(EquipUnderHandler)) as EquipUnderHandler;
            if (null != bg)
            {
                bg.SetState(rd.roleHeroInfo.soldiers_career);
            }
            bg = root.transform.Find("property/Right/root").GetComponent(typeof(EquipUnderHandler)) as EquipUnderHandler;
            if (null != bg)
            {
                bg.SetState(rd.roleHeroInfo.soldiers_career);
            }
            GetRoot().transform.FindChild("property/Right/root/Icon/Number").gameObject.GetComponent<UILabel>().text = Formula_cs.ConvertCardNumber(rd.cardInfoData.number);
            //左下角草草花方
            int suits = rd.cardInfoData.suits;
            GetRoot().transform.FindChild("property/Right/root/Icon/left_icon02").gameObject.GetComponent<UISprite>().spriteName = CardUtils.ConvertSuits4id(suits);
            //角色描述
            GetRoot().transform.FindChild("property/Left/root/Label_RoleDescription").gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetText(rd.roleHeroInfo.role_describe);
            //角色限制
            GetRoot().transform.FindChild("property/Left/root/Label_restriction").gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetText(rd.roleHeroInfo.restriction);
            //技能名称
            UILabel skillname = GetRoot().transform.FindChild("property/Right/root/skill/Label_skillname").GetComponent<UILabel>();
            skillname.text = MLangMgr.Inst().GetText(Formula_cs.GetActiveSkillByID(rd.roleHeroInfo.skill_id2).skill_name);
            //职业
            skillname = GetRoot().transform.FindChild("property/Right/root/job/Label_Text_career").GetComponent<UILabel>();
            skillname.text = MLangMgr.Inst().GetText(Formula_cs.GetCareerName(rd.roleHeroInfo.soldiers_career));
            //技能描述
            ZensaRix.Db.skill_info.skill_info_data skillInfoData = Formula_cs.GetActiveSkillByID_WithOutNeg(rd.roleHeroInfo.skill_id2);
            skillname = GetRoot().transform.FindChild("property/Right/root/Label_skilldescription").GetComponent<UILabel>();

            // The extended data is built before the null check and receives skillInfoData even
            // when it is null.
            skill_active_info_data_Extend skillInfoData_Extend = Formula_cs.GetSkillActiveInfoData_Extend(rd, skillInfoData);

            if (skillInfoData != null)
            {
                // Two passes: the first formats the description with the base skill data, the
                // second formats that result with the extended data.
                string res = MLangMgr.Inst().GetTextById(skillInfoData.skill_des, skillInfoData);
                skillname.text = MLangMgr.Inst().GetTextById(res, skillInfoData_Extend);
            }
           
           

           




            if (GetRoot().transform.FindChild("property/Right/root/skill/Skill_Icon") != null)
            {
                //技能图标
                UITextureWrap skillUIT = GetRoot().transform.FindChild("property/Right/root/skill/Skill_Icon").gameObject.GetComponent<UITextureWrap>();
                skillUIT.isAsyncLoad = false;
                skillUIT.textureFileName = "UI/Textures/SkillIcon/" + Formula_cs.GetActiveSkillByID(rd.roleHeroInfo.skill_id2).skill_icon;

            }

            //左半边英雄
           
            UITextureWrap heroProgressBar = GetRoot().transform.FindChild("property/Left/root/hero").gameObject.GetComponent<UITextureWrap>();
            if (null != heroProgressBar)
            {
                heroProgressBar.textureFileName = "CH_" + rd.roleHeroInfo.base_name + "_L";
            }

           

            // Only qualities 1 to 4 switch a background; any other value leaves the previous one
            // showing.
            SetBgColor(rd.cardListData.quality);
            showHero(rd.roleHeroInfo.avatar_name);

          

        }


        /// <summary>
        /// Shows exactly one of the W, G, B, P backgrounds, for quality 1, 2, 3 and 4 in that
        /// order.
        /// </summary>
        private void SetBgColor(int color)
        {
            switch (color)
            {
                case 1:
                       GetRoot().transform.Find("novice_background/BG_W").gameObject.SetActive(true);
                       GetRoot().transform.Find("novice_background/BG_G").gameObject.SetActive(false);
                       GetRoot().transform.Find("novice_background/BG_B").gameObject.SetActive(false);
                       GetRoot().transform.Find("novice_background/BG_P").gameObject.SetActive(false);
                    break;
                case 2:
                       GetRoot().transform.Find("novice_background/BG_W").gameObject.SetActive(false);
                       GetRoot().transform.Find("novice_background/BG_G").gameObject.SetActive(true);
                       GetRoot().transform.Find("novice_background/BG_B").gameObject.SetActive(false);
                       GetRoot().transform.Find("novice_background/BG_P").gameObject.SetActive(false);
                      
                    break;
                case 3:
                      
                       GetRoot().transform.Find("novice_background/BG_W").gameObject.SetActive(false);
                       GetRoot().transform.Find("novice_background/BG_G").gameObject.SetActive(false);
                       GetRoot().transform.Find("novice_background/BG_B").gameObject.SetActive(true);
                       GetRoot().transform.Find("novice_background/BG_P").gameObject.SetActive(false);
                      
                    break;
                case 4:
                       GetRoot().transform.Find("novice_background/BG_W").gameObject.SetActive(false);
                       GetRoot().transform.Find("novice_background/BG_G").gameObject.SetActive(false);
                       GetRoot().transform.Find("novice_background/BG_B").gameObject.SetActive(false);
                       GetRoot().transform.Find("novice_background/BG_P").gameObject.SetActive(true);
                    break;
                default:
                    break;
            }
        }
        #region 事件处理函数
        void EnableCollider()
        {
            // Subscribed on every activation and removed in OnDeactive, so each activation must be
            // paired with a deactivation or OnSkip runs twice.
            GUIEventMgr.funcs[(int)GUIFrameEventID.eSkipTeachingGetCard] += OnSkip;
        }

        #endregion
        public override void OnDeactive()
        {
            if (null != GetRoot())
            {
                GetRoot().GetComponent<BtnMonoHandler>().eventID = GUIFrameEventID.eNone;
            }

            GUIEventMgr.funcs[(int)GUIFrameEventID.eSkipTeachingGetCard] -= OnSkip;
            ClearHero();
            base.OnDeactive();
        }
       
		  /// <summary>
		  /// The bundle is unloaded only while the novice frame is inactive, presumably because
		  /// that frame can still use it. Unused assets are then swept after the instance is
		  /// destroyed.
		  /// </summary>
		  private void ClearHero()
        {
            if (null != hero)
            {
                if (GUIFrameMgrFactory.GetInstance().IsActive((int)GUIFrameID.eNoviceTeachingCard) == false)
                {
                    DownloadManager.Instance.UnloadBundle(bundleName);
                }
                UnityEngine.Object.Destroy(hero);
                hero = null;
                Resources.UnloadUnusedAssets();
            }
        }

        /// <summary>
        /// The end-of-show event is sent before closing. A normal show backs out of the frame
        /// stack, while preview mode only deactivates the preview frame.
        /// </summary>
        void OnSkip(GameObject go, UnityEngine.Object obj, string command)
        {
            Event_NewHeroShowEnd ev = new Event_NewHeroShowEnd();
            IEventFactory.GetInstance().SendEvent(ev);

            if(!is_show_mode)
            GUIFrameMgrFactory.GetInstance().BackFrame();
            else
            {
                GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eNoviceTeachingCard, true);

            }
            
        }

        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
            // Loads the prefab synchronously and builds the root at once.
            OnLoadFinished(string.Empty, IResFact.Inst().LoadAssetImmediately("UI/Effect/noviceTeachingCard03.prefab", true));
        }

        private void OnLoadFinished(string name, AssetRef asset)
        {
            // Holds a reference on the asset for the lifetime of the instantiated root.
            asset.AddRef();
            GameObject card = this.InstantiateFrame(asset.Asset);
            this.SetRoot(card);
        }

        public override bool IsCustomOpenCloseAnimation()
        {
            return true;
        }


    }
}
