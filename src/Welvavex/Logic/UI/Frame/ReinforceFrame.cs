/*
 * Runs the reinforcement picker shown during a battle: on activation it builds the frame, loads a
 * hidden contents panel, asks the server for the reinforcement list and pauses battle time. The
 * list is sorted and drawn as grid items whose buttons carry their list index. Picking one parses
 * that index back, toggles the detail panel and loads the friend's 3D model, stars and skills.
 * Confirming sends the choice to the server, stores the result in BattleData and may move on to
 * the formation frame. OnActive and OnDeactive must stay paired, because event handlers are added
 * with += and removed with -=.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using ZensaRix.NetWork;
using Welvavex.Logic.UData;
using ZensaRix.Res;
using ZensaRix.Util;
using Welvavex.Logic.Util;
using ZensaRix.Db;
using ZensaRix.Event;
using ZensaRix.UI;
using ZensaRix.MLan;
using Logger = ZensaRix.Util.Logger;

namespace Welvavex.Logic.UI.Frame
{
    /// <summary>
    /// A list frame whose items are reinforcement candidates, with a detail panel (frameContents)
    /// for the one currently selected.
    /// </summary>
    public class ReinforceFrame : ListFrameBase
    {
        /// <summary>
        /// Set to true when the player deselects the current reinforcement in ReFreshFriendHero.
        /// After OK or cancel closes the frame, this flag sends the player on to the formation
        /// frame. ToForm resets it.
        /// </summary>
        public bool form2reinforce=false;
        public string framePath = "UI/Prefab/Layer_Background/Social/ReinforceFrameNew.prefab";
        public string contentsPath = "UI/Prefab/Layer_Background/Social/ReinforceContents.prefab";
        public string scrollRootPath = "UI/Prefab/Layer_Background/ReinforceScroll.prefab";
        public string listItemPath = "UI/Prefab/Layer_Background/ReinforceItem.prefab";
        public string squareCardPath = "UI/Prefab/Icon/SquareCardCommon.prefab";
        public string drageLeftTopPath = "AnchorL/TopLeft";
        public string drageRightBottomPath = "AnchorL/ButtonRight";
        /// <summary>
        /// Grid item objects in the order ReFreshMercenary received them. ReFreshFriendHero indexes
        /// this list with a reinforceList index, so items must arrive in dataIndex order.
        /// </summary>
        private List<GameObject> itemObj=new List<GameObject> ();
        /// <summary>
        /// SortReinfoceData replaces this with a new list instance, so any reference taken before
        /// sorting goes stale.
        /// </summary>
        public List<ReinforceData> reinforceList = new List<ReinforceData>();

        private GameObject hero;
        private string bundleName;
        private role_info.role_info_data roleInfoData;
        private card_info.card_info_data cardInfoData;
        /// <summary>
        /// Passed by ref to MakeFriendsEffectByQuality, which can replace the quality effect object
        /// for each newly shown friend.
        /// </summary>
        public GameObject effect_quality;
        public string playerRoleDataPath = "Grid/Grid{0}/CardBack/background/cardPos";
        private AssetRef frameContentsRef;
        private GameObject frameContents;
        private GameObject last3DroleObject;

        public int ctsMapID;
        public int ctsStageID;
        
        /// <summary>
        /// Index into reinforceList of the current choice. It is not reset on deactivation, so
        /// InitMecenaryData reselects the same index after each list reload.
        /// </summary>
        public int mecenaryIndex;
        
        public ReinforceFrame(int id)
            : base(id)
        {

        }

        public override void OnInitOnce()
        {
            // Must be set before base.OnInitOnce, which loads the frame prefab from
            // framePrefabFile.
            framePrefabFile = framePath;
            base.OnInitOnce();
        }

        // override  这个onactive 前, 会调用父类同名方法, Load Frame 的prefab and Init
        public override void OnActive()
        {
            base.OnActive();
            
            // Loaded synchronously because LoadContents instantiates the asset right away, and
            // InitMecenaryData's reply later writes into the instance.
            frameContentsRef = IResFact.Inst().LoadAssetImmediately(contentsPath, true);
            LoadContents();

            InitMecenaryData();

            // Each += adds another delegate. A second OnActive without an OnDeactive in between
            // would run every handler twice.
            GUIEventMgr.funcs[(int)GUIFrameEventID.eSelectedReinforceItem] += OnReinforceSelected;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eReinforceOk] += OnSelectReinforceOK;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eReinforceCancel] += OnReinforceCancel;

            // 暂停战斗场景时间
            BattleData.GetInstance().PauseTime();
        }

        public override void OnDeactive()
        {
            GUIEventMgr.funcs[(int)GUIFrameEventID.eSelectedReinforceItem] -= OnReinforceSelected;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eReinforceOk] -= OnSelectReinforceOK;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eReinforceCancel] -= OnReinforceCancel;


            // Reports the first use of the reinforcement feature to the server.
            // OnReinforceSelected does the same, so both selecting and closing count.
            if (LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eReinforcements))
            {
                UICommonUtil.NoticeServerFirstClickNewFeature(EHomeFeature.eReinforcements);
            }

            itemObj.Clear();

            // Releases the bundle of the last hero model shown by ShowHero before the model object
            // itself is destroyed.
            DownloadManager.Instance.UnloadBundle(bundleName);
            ClearHero();

            base.OnDeactive();
        }

        public void LoadContents()
        {
            // The panel starts hidden and only becomes visible when ReFreshFriendHero selects a
            // friend.
            frameContents = UnityEngine.Object.Instantiate(frameContentsRef.Asset, Vector3.zero, Quaternion.identity) as GameObject;

            Transform parent = GetRoot().transform.FindChild("ContentsRoot").transform;


            frameContents.transform.parent = parent;
            frameContents.transform.localScale = Vector3.one;
            // Copies the parent's local position as the child's local position, so the panel sits
            // at the same offset from ContentsRoot as ContentsRoot does from its own parent.
            frameContents.transform.localPosition = parent.localPosition;
            // NGUI draws the panel only on the camera layer of its parent, so the layer is copied
            // down the whole hierarchy.
            NGUITools.SetLayer(frameContents, parent.gameObject.layer);

            frameContents.SetActive(false);
        }

        private void OnReinforceSelected(GameObject go, UnityEngine.Object obj, string command)
        {
            if (LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eReinforcements))
            {
                UICommonUtil.NoticeServerFirstClickNewFeature(EHomeFeature.eReinforcements);
            }

            // An empty or null command means the grid item had no index attached, so no selection
            // is made.
            if (string.IsNullOrEmpty(command)) 
            {
                Logger.Assert(null != command, "command is null!!!");
                return;
            }
            int friendIndex = -1;
            // The command is the index string set in InitItem. If parsing fails, TryParse leaves
            // friendIndex at 0, so the first entry is chosen.
            Int32.TryParse(command, out friendIndex);

            UpdateMecenary(friendIndex);  
           
        }

        // 与服务器确认
        private void OnSelectReinforceOK(GameObject go, UnityEngine.Object obj, string command)
        {
            // The screen stays blocked until the server reply arrives. The callback unblocks it
            // first, whatever the result code.
            UIUtil.BlockScreenForWaiting(true, EEvent_WaitingBlockState.eDelayCard);
            CTSpveGetReinforce cts = new CTSpveGetReinforce();
            // The command is passed through unchanged as the reinforcement ID sent to the server.
            cts.ReinforceID = command;
            SocketClient.ShareInstance().SendMsg(cts, delegate(SimpleJson.JsonObject jd)
            {
				UIUtil.BlockScreenForWaiting (false, EEvent_WaitingBlockState.eDelayCard);
                STCpveGetReinforce stc = new STCpveGetReinforce();
                stc.Parse(jd);
                if (stc.code == ErrorCode.OK)
                {
                    OnSetPveReinforceOk(stc);
                }
                else if (stc.code == ErrorCode.MAP_PVE_SET_REINFORCE_EMPTY)
                {
                    EventSystem.Instance().DispatchEvent("nethint", stc.code);
                    GUIFrameMgrFactory.GetInstance().BackFrame();
                }
                else
                {
                    EventSystem.Instance().DispatchEvent("nethint", stc.code);
                }


            });



        }


        private void OnSetPveReinforceOk(STCpveGetReinforce stc)
        {
            // Only SetReinforceData can set this to true, when the team skill changed.
            bool formChanged = false;

            bool setHeroOk = true;
            // A null card means the server removed the reinforcement. The battle's reinforce data
            // is cleared, setHeroOk stays true and the frame closes.
            if (stc.ReinforceCard == null)
            {
                Logger.LogMsg(" ReiforceCard is Null!  Reinforce Legion will be takeOff!");
                BattleData.GetInstance().ClearReinforceData();
            }
            else
            {
                RoleData rd = Formula_cs.GetRoleDataByCardInfo(stc.ReinforceCard);
                if (rd != null)
                {
                    List<RoleData> bt=Formula_cs.GetBattleTeam();
                    foreach (var r in bt)
                    {
                        // A reinforcement card rejects itself if its number and suit equal those
                        // of any card already in the battle team. For example, a suit 2 number 7
                        // card is rejected when the team holds suit 2 number 7.
                        if (rd.cardInfoData.number == r.cardInfoData.number && rd.cardInfoData.suits==r.cardInfoData.suits)
                        {
                            setHeroOk = false;
                            break;
                        }
                    }
                }
                if (setHeroOk)
                {
                    formChanged = SetReinforceData(stc.ReinforceCard, reinforceList);
                }
                else
                {
                    // On rejection the tip names the hero and the frame stays open, so the player
                    // can pick again.
                    if (rd != null)
                     MessageBox.Show(MLangMgr.Inst().GetTextById(110247,new string[]{MLangMgr.Inst().GetText(rd.roleHeroInfo.role_name)}), EMsgBoxType.eTips);
                }
            }

                if (setHeroOk)
                {
                    GUIFrameMgrFactory.GetInstance().BackFrame();
                    // The formation frame opens when the team skill changed or an earlier deselect
                    // set form2reinforce.
                    if (formChanged||form2reinforce)
                    {
                        ToForm();
                    }
                    
                }
        }

        private void ToForm()
        {
            // Reset first, so a later OK or cancel does not route to the formation frame again.
            form2reinforce = false;
            UICommonUtil.army_or_form = 2;

            EmbattleChangeFormFrame frame=GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eEmbattleChangeFormFrame) as EmbattleChangeFormFrame;

            if (frame != null)
            {
                // Set on the existing frame instance before ForwardFrame activates it.
                frame.OnlyHasEmptyRemind = true;
            }
            GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eEmbattleChangeFormFrame);
            
        }

        private void OnReinforceCancel(GameObject go, UnityEngine.Object obj, string command)
        {
            GUIFrameMgrFactory.GetInstance().BackFrame();
            // Cancel closes the picker. If the player had deselected a reinforcement, it still
            // routes to the formation frame.
            if (form2reinforce)
            {
                ToForm();
            }
        }

        private void UpdateMecenary(int friendIndex)
        {
            // An empty list fails this check even for index 0, so a reload with no reinforcements
            // selects nothing.
            if (friendIndex >= reinforceList.Count)
            {
                Logger.LogMsg("friendIndex selected Wrong!");
                return;
            }
            mecenaryIndex = friendIndex;
            ReFreshFriendHero(friendIndex);                 
        }

        private bool SetReinforceData(playerCard pCard, List<ReinforceData> dataList)
        {
            // A null card gives null role data, and that null is still passed on to BattleData.
            RoleData roleData = pCard == null ? null : Formula_cs.GetRoleDataByCardInfo(pCard);
            ReinforceData reinforceData = null;
            // If mecenaryIndex is outside the list, the battle receives null reinforce data but
            // keeps the role data.
            if (0 <= mecenaryIndex && dataList != null && mecenaryIndex < dataList.Count)
            {
                reinforceData = dataList[mecenaryIndex];
            }
            BattleData.GetInstance().SetReinforceData(reinforceData, roleData);
            // The return value tells OnSetPveReinforceOk whether the formation frame must be
            // shown.
            return Formula_cs.IsTeamSkillChanged(roleData, BattleData.GetInstance().PlayerTeamSkillID);
        }

        protected virtual void InitMecenaryData()
        {
            // In single mode no list is requested, so reinforceList keeps its earlier contents and
            // the grid is not rebuilt.
            if (SysUtil.isSingle)
            {
                return;
            }

            // Cleared before the request, so the old entries are gone even if the reply fails.
            reinforceList.Clear();

            UIUtil.BlockScreenForWaiting(true, EEvent_WaitingBlockState.eDelayCard);  
            SocketClient.ShareInstance().SendMsg(new CTSlistReinforcements(),
                 (jd) =>
                 {
                     UIUtil.BlockScreenForWaiting(false,EEvent_WaitingBlockState.eDelayCard);                                    
                     STClistReinforcements stc = new STClistReinforcements();
                     Logger.LogMsg("list Friend jd : " + jd.ToString());
                     stc.Parse(jd);
                     // On an error code the screen is unblocked but the list stays empty and the
                     // grid is left as it was.
                     if (stc.code == ErrorCode.OK)
                     {
                         if (stc.Reinforcements != null)
                         {
                             foreach (playerFriend pf in stc.Reinforcements)
                             {
                                 reinforceList.Add(Formula_cs.GetReinforceDataByFriendInfo(pf));
                             }
                         }  
                         // Sorting happens inside ActiveMercenaryAsset, so mecenaryIndex below
                         // refers to the sorted order.
                         ActiveMercenaryAsset();

                         // 援军列表返回时回去选中的援军数据，可以保证进战斗场景时以当前选择援军的战力出现
                         UpdateMecenary(mecenaryIndex);
                     }
                     
                 });
       
        }
         

         // 不管有没有获取援军成功，这里得真接压入 身上的卡牌～～～
        protected void SetTakeOffCard()
        {          
            if (reinforceList != null)
            {
                // Inserting at 0 shifts every existing entry up by one, so indices stored earlier,
                // such as mecenaryIndex, then point one place off.
                reinforceList.Insert(0, BattleData.GetInstance().reliefTroopPlayerInfo);
            }  
        }
        
        private void ShowPlayerLegions()
        {
            // This method only checks that the frame root exists.
            if (null == GetRoot())
            {
                Logger.Assert(false, GetType().ToString() + " FrameRoot is null!!!");
                return;
            }
        }

        private void AddIcon(Transform parent, RoleData rd)
        {          
            // Cards without role data or card list data are not built. The assert logs the case
            // and the method returns.
            if (null == rd || null == rd.cardListData)
            {
                Logger.Assert(false, " roleData is null! ");
                return;
            }
            GameObject legion = UICommonUtil.MakeCard(rd, parent.gameObject, true);
            BtnMonoHandler item = legion.GetComponent(typeof(BtnMonoHandler)) as BtnMonoHandler;
            // The card's page number becomes the event message for the change-team event.
            item.EventMsg = rd.page.ToString();
            item.eventID = GUIFrameEventID.eFormFrameChangeTeam;
            // The status label is blanked so the card shows no status text.
            legion.transform.transform.FindChild("title/status").gameObject.GetComponent<UILabel>().text = string.Empty;

        }

        private void ActiveMercenaryAsset()
        {
            // The grid is cleared before the items are added again, so reloading the list does not
            // duplicate rows.
            ClearGrid();

            SortReinfoceData();
            int count=reinforceList.Count;
            for (int i = 0; i < count; i++)
            {
                GridContentUserData userData = new GridContentUserData();
                // Each item stores only its index into reinforceList, and ReFreshMercenary later
                // reads the data through that index.
                userData.dataIndex = i;               
                AddItem(listItemPath, userData, ReFreshMercenary,true);
            }

            CenterListerCamera();
        }

        private void ReFreshMercenary(GridContentUserData userData, GameObject itemGo)
        {

            // Items are shown at 81% of their prefab size.
            itemGo.transform.localScale = new Vector3(0.81f, 0.81f, 0.81f);
            InitItem(itemGo, userData.dataIndex);
            itemObj.Add(itemGo);
            ((itemGo.transform.parent.parent).GetComponent(typeof(UIGrid)) as UIGrid).Reposition();
        }

        private void SortReinfoceData()
        {
            // Two passes: candidates whose hero already fights in the battle team move to
            // listLegion, and the rest stay in listData. Each group is sorted by force and the
            // team duplicates are appended last. For example, A(400), B(900, hero in team) and
            // C(700) become C, A, B.
            List<ReinforceData> listData = new List<ReinforceData>();
            List<ReinforceData> listLegion = new List<ReinforceData>();
            for (int i = 0,count= reinforceList.Count; i <count ; i++)
            {
                listData.Add(reinforceList[i]);
            }

            for (int i = 0, count = reinforceList.Count; i < count ; i++)
            {
                for (int j = 0, countj = Formula_cs.GetBattleTeam().Count; j <countj ; j++)
                {
                    // Matches by hero id, unlike the number and suit check in OnSetPveReinforceOk.
                    if (reinforceList[i].heroInfo.id == Formula_cs.GetBattleTeam()[j].roleHeroInfo.id)
                    {
                        listLegion.Add(reinforceList[i]);
                        listData.Remove(reinforceList[i]);
                    }
                }
            }

            // The new list replaces the field, so the grid indices built afterwards refer to this
            // order.
            reinforceList = listData;

            reinforceList.Sort(SortForce);
            listLegion.Sort(SortForce);

            for (int i = 0, count = listLegion.Count; i < count; i++)
            {
                reinforceList.Add(listLegion[i]);
            }
        }


        /// <summary>
        /// Sorts by show_force in descending order: 900 versus 300 returns -1, so 900 comes first.
        /// List.Sort is not stable, so entries with equal force may change order.
        /// </summary>
        private int SortForce(ReinforceData d1, ReinforceData d2)
        {
            if (d1.pFriend.show_force > d2.pFriend.show_force)
            {
                return -1;
            }
            else if (d1.pFriend.show_force < d2.pFriend.show_force)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }

        

        private void InitItem(GameObject itemGo, int index)
        {
            ReinforceData rd = reinforceList[index];
            if (0 > index || reinforceList.Count <= index)
            {

                Logger.LogWarning("reinforceList index:" + index);
                return;
            }

            itemGo.transform.FindChild("SquareReinforce").gameObject.SetActive(true);

            //头像
            UITextureWrap headPic = (itemGo.transform.FindChild("SquareReinforce/Friend_Icon/Army_Icon").GetComponent(typeof(UITextureWrap)) as UITextureWrap);
            // The head icon comes from the hero's icon name at the large size.
            headPic.textureFileName = UtilForFrame.GetRoleHeadIconByBasicAvatar(rd.heroInfo.icon_name, UtilForFrame.EHeadIconSize.eLarge);
          
            // 军团等级
            CardAttrAttachPicMono cardAPM = itemGo.GetComponent<CardAttrAttachPicMono>();
            // Only quality and grade are passed. The other arguments are zero.
            cardAPM.SetInfo(0, 0, rd.pFriend.quality, 0, rd.pFriend.grade);          

            //玩家姓名
            UILabel name_label = (itemGo.transform.FindChild("Info/name").GetComponent(typeof(UILabel)) as UILabel);
            name_label.text = rd.pFriend.player_name;

            //玩家等级
            UILabel level_label = (itemGo.transform.FindChild("Info/level").GetComponent(typeof(UILabel)) as UILabel);
            level_label.text = rd.pFriend.level.ToString();

            //援军种类     
            level_label = (itemGo.transform.FindChild("Info/army_kind").GetComponent(typeof(UILabel)) as UILabel);
            int textID = rd.pFriend.isfriend == 1 ? 70031 : 70032; // 真人 或 AI
            level_label.text = MLangMgr.Inst().GetText(textID);

            // 花色
            UISprite suit = UtilForFrame.GetComponentX(itemGo, "SquareReinforce/Friend_Icon/suit",
                typeof(UISprite)) as UISprite;
            // 数字   
            suit.spriteName = CardUtils.ConvertSuits4id(rd.showCardInfo.suits);    
            UILabel nbr = UtilForFrame.GetComponentX(itemGo, "SquareReinforce/Friend_Icon/suit_num",
                typeof (UILabel)) as UILabel;
            // A card number of zero or below is shown as "1".
            nbr.text = rd.showCardInfo.number<=0?"1":rd.showCardInfo.number.ToString();

            // Shows the friend's star count on the icon.
            UtilForFrame.ShowCardStart(itemGo.transform.FindChild("SquareReinforce/Friend_Icon").gameObject, rd.pFriend.star);

            // 将index信息传进去，方便用户选择
            BtnMonoHandler item = itemGo.GetComponent(typeof(BtnMonoHandler)) as BtnMonoHandler;
            item.eventID = GUIFrameEventID.eSelectedReinforceItem;
            item.obj = itemGo;
            // This index string is what OnReinforceSelected parses back into a reinforceList
            // position.
            item.EventMsg = index.ToString();

            UIToggle checkBox = itemGo.GetComponent(typeof (UIToggle)) as UIToggle;
            Logger.Assert(null != checkBox, GetType().ToString() + " checkBox is null!!!");
            // Every item starts unchecked. ReFreshFriendHero sets the check for the selected one.
            checkBox.value = false;         
        }

        private void ReFreshFriendHero(int id=0)
        {
            ReinforceData erfd = reinforceList[id];
            playerFriend selectFriend = erfd.pFriend;
            if (selectFriend == null)
            {
                Logger.Assert(false, "error! data is null selectFriend");
            }

            // The Button's EventMsg holds the selected friend's player_id, or "0" after a
            // deselect. Selecting the same friend again toggles the panel off.
            var btnRoot = frameContents.transform.FindChild("Button");
            if (btnRoot!=null && btnRoot.gameObject != null && btnRoot.gameObject.GetComponent<BtnMonoHandler>()!=null)
            {
                BtnMonoHandler btn = btnRoot.gameObject.GetComponent<BtnMonoHandler>();
                if (selectFriend.player_id == btn.EventMsg)
                {
                    // On deselect the panel hides, the item is unchecked and the battle's
                    // reinforcement is cleared. form2reinforce then routes OK or cancel to the
                    // formation frame.
                    btn.EventMsg = 0.ToString();
                    frameContents.transform.gameObject.SetActive(false);
                    itemObj[id].GetComponent<UIToggle>().value = false;
                    // 取消头上卡牌
                    BattleData.GetInstance().ClearReinforceData();

                    form2reinforce = true;
                }
                else
                {
                    // A different friend replaces the stored id, and the panel and check become
                    // visible.
                    btn.EventMsg = selectFriend.player_id;
                    frameContents.transform.gameObject.SetActive(true);
                    itemObj[id].GetComponent<UIToggle>().value = true;
                }        
            }
            
            // The code below still fills the panel after a deselect, so the hidden panel holds the
            // last friend's details.
            int roleID = selectFriend.show_hero_id;
            roleInfoData = Formula_cs.GetRoleInfo(roleID);
           
            if (null == roleInfoData)
            {
                Logger.LogError("roleInfoData is null");
                return;
            }
           
            // Loading the model is asynchronous. Onload3DFinish attaches it once the bundle
            // arrives.
            ShowHero(roleInfoData.avatar_name);
            int cardID = selectFriend.show_card_id;
            cardInfoData = Formula_cs.GetCardInfo(cardID);
            if (null == cardInfoData)
            {
                Logger.LogError("cardInfoData is null");
                return;
            }
            int suit = cardInfoData.suits;
            int number = cardInfoData.number;
            frameContents.transform.FindChild("left/CharacterInfo/suit_icon").gameObject.GetComponent<UISprite>().spriteName = CardUtils.ConvertSuits4id(suit);
            frameContents.transform.FindChild("left/CharacterInfo/suit_num").gameObject.GetComponent<UILabel>().text = Formula_cs.ConvertCardNumber(number);

            int showStar = selectFriend.star;
            // Star slots 1 to 5 are active up to the star count. With 3 stars, star1 to star3 show
            // and star4 and star5 hide.
            for (int i = 1; i <= 5; i++)
            {
                GameObject active = frameContents.transform.FindChild("left/Stars/star" + i).gameObject;
                if (i <= showStar)
                {
                    active.SetActive(true);
                }
                else 
                {
                    active.SetActive(false);
                }
              
            }

            frameContents.transform.FindChild("left/Card/title/fight_text").gameObject.GetComponent<UILabel>().text = selectFriend.show_force.ToString();
            frameContents.transform.FindChild("left/army_info/hero_name1").gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetText(roleInfoData.role_name);

            // Skills come from the hero info of the reinforce entry, while stars come from the
            // friend record.
            ShowSkill(erfd.heroInfo, selectFriend);

            frameContents.transform.FindChild("left/Vip/Vip_Num").gameObject.GetComponent<UILabel>().text = selectFriend.vip.ToString();
            frameContents.transform.FindChild("left/Player_Name").gameObject.GetComponent<UILabel>().text = selectFriend.player_name;
            frameContents.transform.FindChild("left/PlayerGuild/Name").gameObject.GetComponent<UILabel>().text = selectFriend.guild;
            frameContents.transform.FindChild("left/PlayerNote/Label").gameObject.GetComponent<UILabel>().text = selectFriend.self_status;
            frameContents.transform.FindChild("left/Stars/level_Num").gameObject.GetComponent<UILabel>().text = selectFriend.show_card_level.ToString();

            UtilForFrame.SetCardColorByGradeFriends(frameContents, selectFriend.quality);
            UtilForFrame.MakeFriendsEffectByQuality(frameContents, ref this.effect_quality, selectFriend.quality);
        }

        private void ClearHero()
        {
            if (null != hero)
            {
                // Resources are unloaded only when a model actually existed, so calling this twice
                // does no extra work.
                UnityEngine.Object.Destroy(hero);
                hero = null;

                Resources.UnloadUnusedAssets();
            }
        }

        private void ShowHero(string name)
        {          
            // The previous bundle is released and its model destroyed before the new bundle name
            // is chosen.
            DownloadManager.Instance.UnloadBundle(bundleName);
            ClearHero();
            bundleName = name;

            // A name without the "_3D" suffix is rebuilt from its second underscore-separated
            // part. "A_B" and "A_B_C" both become "CH_B_3D".
            if (!name.EndsWith("_3D"))
            {
                var strs = bundleName.Split('_');
                bundleName = "CH_" + strs[1] + "_3D";
            }
          
            DownloadManager.Instance.LoadBundle(name, bundleName, Onload3DFinish);    
        }

        private void Onload3DFinish(string str, object obj)
        {
           
            if (null == GetRoot())
            {
                return;
            }

            // If the mount point is missing, the finished load is dropped and no model is shown.
            if (null == GetRoot().transform.FindChild("left/heroShow/mode"))
            {
                return;
            }

            GameObject heroroot = frameContents.transform.FindChild("left/heroShow/mode").gameObject;
           
            heroroot.transform.localRotation = Quaternion.identity;
            // A load that finishes after another one replaces the earlier model instead of
            // stacking both.
            ClearHero();
            hero = LGameObject.Instantiate(obj as UnityEngine.Object) as GameObject;
            UnityEngine.NavMeshAgent agent = hero.GetComponent<UnityEngine.NavMeshAgent>();
            if (null != agent)
            {
                // A NavMeshAgent would try to place the model on a navigation mesh, so it is
                // removed to keep the model at the local position set below.
                UnityEngine.Object.Destroy(agent);
            }

            hero.transform.parent = heroroot.transform;
            // The menu scale of the role info loaded in ReFreshFriendHero is applied evenly on all
            // three axes.
            float scaleValue = roleInfoData.scale_factor_menu;
            hero.transform.localScale = new Vector3(scaleValue, scaleValue, scaleValue);
            hero.transform.localPosition = Vector3.zero;
            hero.transform.localRotation = Quaternion.identity;                    
            hero.AddComponent("RoleAnimationMonoHandler");                        
            // The model's render queue and layer are set to match this frame's layer, so it draws
            // with the frame's UI.
            GameObjectExtension.SetRedererQAndLayer(hero, GetLayerIndex());
            hero.SetActive(true);
        }

        public void ShowSkill(role_info.role_info_data rd, playerFriend selectFriend)
        {          
            GameObject skillGoRoot = frameContents.transform.FindChild("left/army_info/Skill").gameObject;
            // skillGoRoot is read through .gameObject, so a missing Skill node fails before this
            // check.
            if (null==skillGoRoot || null == rd || null == selectFriend)
            {
                Logger.LogWarning(" DisplayHeroSkill skillGoRoot " + (null==skillGoRoot) + "|| role_info.role_info_data " + (null == rd) + " || playerFriend " + (null == selectFriend) + "is NulL! ");
                return;
            }
            int star = selectFriend.star;

            for (int i = 1;i<=5;i++)
            {
                string go_skillLabel = "Skill" + i;
                // Skill field names follow the slot number: slot 1 reads "skill_id", slot 2
                // "skill1_id", and slot 5 "skill4_id".
                int skillID = Formula_cs.GetFieldValue(rd, "skill" + (i == 1 ? string.Empty : (i - 1).ToString()) + "_id");
                // A zero skill id hides the slot completely.
                if (skillID == 0)
                {
                    skillGoRoot.transform.FindChild(go_skillLabel).gameObject.SetActive(false);
                    continue;
                }
                else
                {
                    skill_info.skill_info_data skillData = Formula_cs.GetActiveSkillByID_WithOutNeg(skillID);

                    // Slots up to the friend's star count are unlocked. With 2 stars, slots 1 and
                    // 2 show their icon, name and two stars, and slots 3 to 5 show the lock.
                    if (i <= star)
                    {
                        UILabel skillNameLabel = null;
                        if (null != skillGoRoot.transform.FindChild(go_skillLabel + "/Skill_Icon") && null != skillData)
                        {
                            skillGoRoot.transform.FindChild(go_skillLabel + "/Skill_Icon").gameObject.GetComponent<UITextureWrap>().textureFileName = "UI/Textures/SkillIcon/" + skillData.skill_icon;
                        }
                        // Each unlocked slot repeats the friend's star count in its own star row.
                        for (int j = 1; j <= 5; j++)
                        {
                            GameObject active = skillGoRoot.transform.FindChild(go_skillLabel + "/star" + j).gameObject;
                            if (j <= star)
                            {
                                active.SetActive(true);
                            }
                            else
                            {
                                active.SetActive(false);
                            }
                        }


                        if (null != skillGoRoot.transform.FindChild(go_skillLabel + "/skill_name") && null != skillData)
                        {
                            skillNameLabel = skillGoRoot.transform.FindChild(go_skillLabel + "/skill_name").gameObject.GetComponent<UILabel>();                           
                            skillNameLabel.text = MLangMgr.Inst().GetTextById(skillData.skill_name);
                        }
                        if (null != skillGoRoot.transform.FindChild(go_skillLabel + "/unlock"))
                        {
                            skillGoRoot.transform.FindChild(go_skillLabel + "/unlock").gameObject.SetActive(false);
                        }
                    }
                    else
                    {
                        if (null != skillGoRoot.transform.FindChild(go_skillLabel + "/Skill_Icon") && null != skillData)
                        {
                            // skillData is checked for null here, like the name lookup above.
                            skillGoRoot.transform.FindChild(go_skillLabel + "/Skill_Icon").gameObject.GetComponent<UITextureWrap>().textureFileName = "UI/Textures/SkillIcon/" + skillData.skill_icon;
                        }
                        // Locked slots keep their icon but show no stars and display the unlock
                        // overlay.
                        for (int j = 1; j <= 5; j++)
                        {
                            skillGoRoot.transform.FindChild(go_skillLabel + "/star" + j).gameObject.SetActive(false);
                        }
                        if (null != skillGoRoot.transform.FindChild(go_skillLabel + "/unlock"))
                        {
                            skillGoRoot.transform.FindChild(go_skillLabel + "/unlock").gameObject.SetActive(true);
                        }
                    }
                }
            }     
        }
    }

    /// <summary>
    /// Grid user data that also carries a friend record.
    /// </summary>
    public class PowerData : GridContentUserData
    {
        public playerFriend friend;
    }
}
