/*
 * Shows the player's pending friend requests in a tab page. The right side lists every applicant
 * in SocialData's applying list, and each row raises eFriendSelect with the applicant's player id.
 * OnFriendlistSelect passes that id to ReFreshFriendHero, which fills the left panel: a 3D hero
 * model loaded from an asset bundle, card suit and number, skill text, VIP level, guild, note and
 * a quality effect. The Yes and No buttons are bound to acceptFriendRequest and refuseFriend with
 * the same player id. Each of these updates SocialData, then rebuilds both panels and raises
 * Event_ReceiveFriendRemind. OnActive subscribes the handlers and refreshes, and OnDeactive
 * unsubscribes them and releases the bundle and model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZensaRix.Db;
using static ZensaRix.Db.card_info;
using static ZensaRix.Db.role_info;
using static ZensaRix.Db.skill_info;
using ZensaRix.Event;
using ZensaRix.MLan;
using ZensaRix.NetWork;
using ZensaRix.Res;
using ZensaRix.UI;
using ZensaRix.Util;
using Welvavex.Logic.UData;
using Welvavex.Logic.UI;
using Welvavex.Logic.UI.Frame;
using Welvavex.Logic.UI.MonoHandler;
using Welvavex.Logic.Util;
using UnityEngine;

namespace Welvavex.Logic.UI.Frame
{
    /// <summary>
    /// Also acts as tab content: SetWidget hands over the TabWidgets that ReFresh asks to refresh
    /// before it rebuilds this page.
    /// </summary>
    public class ApplyFriendFrame : ListFrameBase, TabContentFrameBase
    {
        protected AssetRef assetRef;
        protected GameObject last3DroleObject;
        protected TabWidgets tabWidget;
        /// <summary>
        /// The 3D model currently parented under left/heroShow/mode, or null when none is shown;
        /// ClearHero is the only place that resets it.
        /// </summary>
        private GameObject hero;
        /// <summary>
        /// Name of the bundle last requested for the hero model; it is unloaded before the next
        /// load and again in OnDeactive.
        /// </summary>
        private string bundleName;
        /// <summary>
        /// Quality effect created through MakeFriendsEffectByQuality by ref; it is destroyed before
        /// each detail refresh and in Clear3DUI, so only one exists at a time.
        /// </summary>
        public GameObject effect_quality;
        public ApplyFriendFrame(int id): base(id)
        {

        }

        public override void OnInitOnce()
        {
            // Assigned before calling the base so the path is in place when base initialization
            // runs.
            framePrefabFile = "UI/Prefab/Layer_Background/Social/FriendList.prefab";
            base.OnInitOnce();
        }

        public override void OnActive()
        {
            base.OnActive();
            // These subscriptions must match the removals in OnDeactive, or a reactivated frame
            // would get each event several times.
            GUIEventMgr.funcs[(int)GUIFrameEventID.eFriendSelect] += OnFriendlistSelect;
            GUIEventMgr.EventRefreshUICB += ReFresh;
            ReFresh();
        }

        public override void OnDeactive()
        {
            // The handlers are removed before the bundle and model are released, so a late refresh
            // cannot act on a frame that is closing.
            GUIEventMgr.funcs[(int)GUIFrameEventID.eFriendSelect] -= OnFriendlistSelect;
            GUIEventMgr.EventRefreshUICB -= ReFresh;
            DownloadManager.Instance.UnloadBundle(bundleName);
            ClearHero();
            base.OnDeactive();
        }

        /// <summary>
        /// command is the applicant's player_id, which OnReFreshApplyFriend stores in the row's
        /// EventMsg; the row's toggle is forced on so the clicked row shows as selected.
        /// </summary>
        void OnFriendlistSelect(UnityEngine.GameObject go, UnityEngine.Object obj, string command)
        {
            UIToggle toggle = go.GetComponent<UIToggle>();
            toggle.Set(true);
            ReFreshFriendHero(command);
        }

        /// <summary>
        /// Rebuilds the list, then calls ReFreshFriendHero with no id. The detail panel then shows
        /// whatever getApplyingFrindbyId returns for null, and Clear3DUI runs when that is null.
        /// </summary>
        public void ReFresh()
        {
            if (tabWidget != null)
            {
                tabWidget.ReFreshSomething();
            }
            ReFreshFriend();
            ReFreshFriendHero();
            // The FriendList prefab's Button, num and social_num widgets are hidden on every
            // refresh; this page fills right/num_all instead.
            GetRoot().transform.FindChild("Button").gameObject.SetActive(false);
            GetRoot().transform.FindChild("right/num").gameObject.SetActive(false);
            GetRoot().transform.FindChild("right/social_num").gameObject.SetActive(false);
        }

        /// <summary>
        /// Required by TabContentFrameBase; this frame keeps no reference to the tab frame.
        /// </summary>
        public void SetTabBaseFrame(GUIFrame frame)
        {

        }

        public void SetWidget(TabWidgets aWidget)
        {
            tabWidget = aWidget;
        }

        /// <summary>
        /// Role row of the applicant shown last; ShowHero's load callback reads its
        /// scale_factor_menu when the bundle arrives.
        /// </summary>
        private role_info_data roleInfoData;
        private card_info_data cardInfoData;
        /// <summary>
        /// Looks up the applicant by id and binds Yes and No to that player_id. It starts the hero
        /// load from the role's avatar_name, then writes the card, skill and player fields. A
        /// missing role or card row logs an error and returns at that point, and the fields after
        /// it are left as they were.
        /// </summary>
        private void ReFreshFriendHero(string id = null)
        {
            // The effect from the previous applicant is destroyed here; a new one is created at
            // the end from friend.quality.
            if (effect_quality != null)
            {
                GameObject.Destroy(effect_quality);
            }
            playerFriend friend = SocialData.Get().getApplyingFrindbyId(id);
            if (friend == null)
            {
                Clear3DUI();
                return;
            }
            if (null != GetRoot())
            {
                // Each button's EventMsg becomes the player_id, so acceptFriendRequest and
                // refuseFriend receive it as their command.
                buindBtnHandle(GetRoot().transform.FindChild("left/YesButton").gameObject, acceptFriendRequest, friend.player_id);
                buindBtnHandle(GetRoot().transform.FindChild("left/NoButton").gameObject, refuseFriend, friend.player_id);
            }
            int askID = friend.show_hero_id;
            roleInfoData = Formula_cs.GetRoleInfo(askID);
            if (roleInfoData == null)
            {
                Logger.LogError("roleInfoData is null");
                return;
            }
            string bundle_name = roleInfoData.avatar_name;
            // ShowHero only starts an asynchronous load; the model is added later in its callback.
            ShowHero(bundle_name);
            int card_id = friend.show_card_id;
            cardInfoData = Formula_cs.GetCardInfo(card_id);
            if (cardInfoData == null)
            {
                Logger.LogError("cardInfoData is null");
                return;
            }
            int aSuit = cardInfoData.suits;
            int aNum = cardInfoData.number;
            // Re-enabled because Clear3DUI disables the suit icon when no applicant is shown.
            root.transform.FindChild("left/CharacterInfo/suit_icon").gameObject.GetComponent<UISprite>().enabled = true;
            root.transform.FindChild("left/CharacterInfo/suit_icon").gameObject.GetComponent<UISprite>().spriteName = CardUtils.ConvertSuits4id(aSuit);
              root.transform.FindChild("left/CharacterInfo/suit_num").gameObject.GetComponent<UILabel>().enabled = true;
            root.transform.FindChild("left/CharacterInfo/suit_num").gameObject.GetComponent<UILabel>().text = Formula_cs.ConvertCardNumber(aNum);

            int heroStars = friend.star;           


            string dif = string.Empty;
           
          
            root.transform.FindChild("left/Stars/level_Num").gameObject.GetComponent<UILabel>().text = friend.show_card_level.ToString();
            root.transform.FindChild("left/Card/title/fight_text").gameObject.GetComponent<UILabel>().text = friend.show_force.ToString();
            root.transform.FindChild("left/army_info/hero_name1").gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetText(roleInfoData.role_name);
            // Re-enabled for the same reason; the icon texture path is "UI/Textures/SkillIcon/"
            // plus the active skill's skill_icon.
            root.transform.FindChild("left/army_info/Skill/Icon_under/Skill_Icon").gameObject.GetComponent<UITexture>().enabled = true;
            root.transform.FindChild("left/army_info/Skill/Icon_under/Skill_Icon").gameObject.GetComponent<UITextureWrap>().textureFileName = "UI/Textures/SkillIcon/" + Formula_cs.GetActiveSkillByID(roleInfoData.skill_id2).skill_icon;
            root.transform.FindChild("left/army_info/Skill/skill_txt").gameObject.GetComponent<UILabel>().enabled = true;
            // Role data built from the friend entry is combined with the skill row into skill0,
            // which supplies the values for the skill description text.
            RoleData roleData0 = Formula_cs.GetRoleDataByPlayerFriend(friend);
            skill_info_data skillData0 = Formula_cs.GetActiveSkillByID_WithOutNeg(roleInfoData.skill_id2);
            skill_active_info_data_Extend skill0 = Formula_cs.GetSkillActiveInfoData_Extend(roleData0, skillData0);
            if(skillData0 != null)
            {
                UILabel skillDes = root.transform.FindChild("left/army_info/Skill/skill_txt").gameObject.GetComponent<UILabel>();
                // The description is formatted in two passes: first skill_des with skill0, then
                // the result again with skill0.skillInfo.
                string des1 = MLangMgr.Inst().GetTextById(skillData0.skill_des, skill0);
                skillDes.text = MLangMgr.Inst().GetTextById(des1, skill0.skillInfo);
                
            }
            root.transform.FindChild("left/Vip/Vip_Num").gameObject.GetComponent<UILabel>().text = friend.vip.ToString();
            root.transform.FindChild("left/Player_Name").gameObject.GetComponent<UILabel>().text = friend.player_name;
            // A null guild is shown as an empty label.
            root.transform.FindChild("left/PlayerGuild/Name").gameObject.GetComponent<UILabel>().text = friend.guild == null ? string.Empty : friend.guild;
            root.transform.FindChild("left/PlayerNote/Label").gameObject.GetComponent<UILabel>().text = friend.self_status;
            UtilForFrame.SetCardColorByGradeFriends(root, friend.quality);
            UtilForFrame.MakeFriendsEffectByQuality(root, ref effect_quality, friend.quality);
        }


        /// <summary>
        /// Clears the grid, writes the applicant count to num_all and toggles between the left
        /// panel and EmptyLeft. With applicants, it adds one ApplyFriend row per entry and centres
        /// the list camera. With none, it shows EmptyLeft with Label_noadd and returns before any
        /// rows are added.
        /// </summary>
        private void ReFreshFriend(EventBase eb = null)
        {
            ClearGrid();
            root.transform.FindChild("right/num_all").gameObject.GetComponent<UILabel>().text = SocialData.Get().applyingFriend.Count.ToString();
            List<playerFriend> requestFriends = SocialData.Get().applyingFriend;
            if (requestFriends.Count <= 0)
            {
                // Both branches disable EmptyLeft/Label; only Label_noadd differs between them.
                GetRoot().transform.Find("EmptyLeft/Label").gameObject.GetComponent<UILabel>().enabled = false;
                GetRoot().transform.Find("EmptyLeft/Label_noadd").gameObject.GetComponent<UILabel>().enabled = true;
                ShowEmptyTips(true);
                return;
            }
            else
            {
                GetRoot().transform.Find("EmptyLeft/Label").gameObject.GetComponent<UILabel>().enabled = false;
                GetRoot().transform.Find("EmptyLeft/Label_noadd").gameObject.GetComponent<UILabel>().enabled = false;
                ShowEmptyTips(false);
            }



            foreach (playerFriend i in requestFriends)
            {
                // Each row is filled by OnReFreshApplyFriend once its prefab is created.
                AddItem("UI/Prefab/Layer_Background/Social/ApplyFriend.prefab", i, OnReFreshApplyFriend);
            }

            CenterListerCamera();
        }
        /// <summary>
        /// Fills one applicant row and wires it to eFriendSelect with player_id as the message, so
        /// a click reaches OnFriendlistSelect. The icon sprite is the role's icon_name plus "_L",
        /// so an icon_name of "abc" gives "abc_L". The UIGrid two levels above the row is
        /// repositioned after each fill.
        /// </summary>
        void  OnReFreshApplyFriend(GridContentUserData userData, GameObject card)
        {
            playerFriend data = (playerFriend)userData;
            card.GetComponent<BtnMonoHandler>().EventMsg = data.player_id;
            card.GetComponent<BtnMonoHandler>().eventID = GUIFrameEventID.eFriendSelect;
            card.transform.FindChild("fight/fight_text").gameObject.GetComponent<UILabel>().text = data.total_force.ToString();
            card.transform.FindChild("level").gameObject.GetComponent<UILabel>().text = "Lv." + data.level.ToString();
            card.transform.FindChild("name").gameObject.GetComponent<UILabel>().text = data.player_name;
            card.transform.Find("Friend_Icon/Army_Icon").GetComponent<UISprite>().spriteName = Formula_cs.GetRoleInfo(data.show_hero_id).icon_name + "_L";
            ((card.transform.parent.parent.GetComponent(typeof(UIGrid))) as UIGrid).Reposition();
        }        

     

        /// <summary>
        /// Keeps left and EmptyLeft mutually exclusive; it does nothing if the frame has no root
        /// yet.
        /// </summary>
        void ShowEmptyTips( bool  showEmpty)
        {
            if (null == GetRoot())
            {
                return;
            }
            GetRoot().transform.FindChild("left").gameObject.SetActive(!showEmpty);
            GetRoot().transform.FindChild("EmptyLeft").gameObject.SetActive(showEmpty);
        }
        void OnGivePowerToFriend(UnityEngine.GameObject go, UnityEngine.Object obj, string command)
        {

        }

        /// <summary>
        /// Destroys the model and calls Resources.UnloadUnusedAssets only when a model exists, so
        /// repeated calls are harmless.
        /// </summary>
        private void ClearHero()
        {
            if (hero != null)
            {
                GameObject.Destroy(hero);
                hero = null;
                Resources.UnloadUnusedAssets();
            }
        }

        /// <summary>
        /// name is the role's avatar_name and is passed to LoadBundle along with the derived
        /// bundleName. A name not ending in "_3D" is rebuilt from its second underscore-separated
        /// part, so "AB_hero_x" gives "CH_hero_3D". Such a name needs at least one underscore, or
        /// arr[1] throws IndexOutOfRangeException.
        /// </summary>
        private void ShowHero(string name)
        {
                // The previous bundle and model are released before bundleName is overwritten,
                // since afterwards the old name is no longer known.
                DownloadManager.Instance.UnloadBundle(bundleName);
            ClearHero();
            bundleName = name;

            if (!name.EndsWith("_3D"))
            {
                string[] arr = bundleName.Split(new char[] { '_' });
                bundleName = "CH_" + arr[1] + "_3D";
            }
            DownloadManager.Instance.LoadBundle(name, bundleName, (string str, object obj) =>
            {
                // The callback can arrive after the frame lost its root or its mode node; in that
                // case nothing is instantiated.
                if (GetRoot() == null)
                {
                    return;
                }
                if (GetRoot().transform.FindChild("left/heroShow/mode") == null)
                {
                    return;
                }
                GameObject heroRoot = GetRoot().transform.FindChild("left/heroShow/mode").gameObject;
                Quaternion quaternion = Quaternion.identity;
                // The mode node is turned 200 degrees around Y, and the model is reset to identity
                // locally, so the node alone sets which way the hero faces.
                quaternion.eulerAngles = new Vector3(0, 200, 0);
                heroRoot.transform.localRotation = quaternion;
                // Cleared again here so that, when several loads complete, only the model from the
                // latest callback remains.
                ClearHero();
                hero = LGameObject.Instantiate(obj as UnityEngine.Object) as GameObject;
                // Any NavMeshAgent on the instance is removed because the model is only displayed
                // under a UI node.
                UnityEngine.NavMeshAgent agent = hero.GetComponent<UnityEngine.NavMeshAgent>();
                if (agent != null)
                {
                    UnityEngine.MonoBehaviour.Destroy(agent);
                } 
                hero.transform.parent = heroRoot.transform;
                // Uses roleInfoData as it is when the callback runs, that is, the role looked up
                // most recently.
                float heroScale = roleInfoData.scale_factor_menu;
                hero.transform.localScale = new Vector3(heroScale, heroScale, heroScale);
                hero.transform.localPosition = Vector3.zero;
                hero.transform.localRotation = Quaternion.identity;
                hero.AddComponent("RoleAnimationMonoHandler");
                hero.SetRedererQAndLayer(GetLayerIndex());
                hero.SetActive(true);
            });
        }
        /// <summary>
        /// Reuses the button's BtnMonoHandler or adds one, then sets its EventMsg and attaches cb.
        /// </summary>
        void buindBtnHandle(GameObject btn, UI.MonoHandler.EventDelegate cb, string EventMsg = "")
        {
            BtnMonoHandler bmh = null;
            if (null == (bmh = btn.GetComponent(typeof(BtnMonoHandler)) as BtnMonoHandler))
            {
                bmh = btn.AddComponent(typeof(BtnMonoHandler)) as BtnMonoHandler;
            }
            bmh.EventMsg = EventMsg;
            bmh.Attach(cb);
        }
        
        /// <summary>
        /// Resets the detail panel when no applicant is found: it destroys the effect and model,
        /// hides the suit icon and skill texture, and blanks the suit number, name, level and skill
        /// text.
        /// </summary>
        void Clear3DUI()
        {
            // This uses UnityEngine.Object's bool conversion, which is false for null or already
            // destroyed objects.
            if (effect_quality)
            {
                GameObject.Destroy(effect_quality);
            }
            if (hero != null)
            {
                ClearHero();
            }
            root.transform.FindChild("left/CharacterInfo/suit_icon").gameObject.GetComponent<UISprite>().enabled = false;
            root.transform.FindChild("left/CharacterInfo/suit_num").gameObject.GetComponent<UILabel>().text = string.Empty;
            root.transform.FindChild("left/army_info/hero_name1").gameObject.GetComponent<UILabel>().text = string.Empty;            
            root.transform.FindChild("left/Stars/level_Num").gameObject.GetComponent<UILabel>().text = string.Empty;
            root.transform.FindChild("left/army_info/Skill/skill_txt").gameObject.GetComponent<UILabel>().text = string.Empty;
            root.transform.FindChild("left/army_info/Skill/Icon_under/Skill_Icon").gameObject.GetComponent<UITexture>().enabled = false;
        }

        /// <summary>
        /// command is the applicant's player_id. Event_ReceiveFriendRemind is sent first, then the
        /// request is refused and removed from the applying list, and the panel and list are
        /// redrawn from the updated data.
        /// </summary>
        void refuseFriend(string command)
        {
            Welvavex.Logic.Util.Event_ReceiveFriendRemind aEventExitGuildRsp = new Welvavex.Logic.Util.Event_ReceiveFriendRemind();

            IEventFactory.GetInstance().SendEvent(aEventExitGuildRsp);
            SocialData.Get().refuseFriend(command);
            SocialData.Get().removeFriendFormApplyingList(command);
            ReFreshFriendHero();
            ReFreshFriend();
        }

        /// <summary>
        /// Unlike refuseFriend, this updates SocialData and redraws first, and sends
        /// Event_ReceiveFriendRemind last.
        /// </summary>
        void acceptFriendRequest(string command)
        {
            SocialData.Get().FindCurAddPlayerId(command);
            SocialData.Get().acceptFriendRequest(command);
            ReFreshFriendHero();
            ReFreshFriend();
            Welvavex.Logic.Util.Event_ReceiveFriendRemind aEventExitGuildRsp = new Welvavex.Logic.Util.Event_ReceiveFriendRemind();
            IEventFactory.GetInstance().SendEvent(aEventExitGuildRsp);
        }
        /// <summary>
        /// The Android back button also closes the SocialCommonTabFrame that hosts this page; the
        /// cast throws InvalidCastException if that frame id maps to another type.
        /// </summary>
        public override void CloseByAndroidBackBtn()
        {
            base.CloseByAndroidBackBtn();
            var frame = (SocialCommonTabFrame)GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eSocialCommonFrame);
            frame.CloseByAndroidBackBtn();
        }
    }
}
