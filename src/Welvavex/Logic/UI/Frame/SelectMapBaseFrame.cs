/*
 * Base frame for the map-selection screen. While active it subscribes to GUI button events,
 * event-system listeners and the stage's level-selection callback, and OnDeactive removes each of
 * them again. Its header widgets show name, force, gold, diamond, VIP, energy and experience, all
 * read from LocalUserData. It also keeps the islands on the map in order: ResetMapUI clones each
 * level transform into its island prefab's "root" child in a greyed state, and the AddFlag2Island
 * overloads then hang flags on those clones. Subclasses fill in ShowUIInMap, extend RefreshUI and
 * react to OnSelectLevel and OnBack2Home.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ZensaRix.Db;
using ZensaRix.Event;
using ZensaRix.NetWork;
using ZensaRix.Res;
using ZensaRix.UI;
using ZensaRix.Util;
using Welvavex.Logic.Scene;
using Welvavex.Logic.Stage;
using Welvavex.Logic.UData;
using Welvavex.Logic.NewbieGuide;
using UnityEngine;
using Logger = ZensaRix.Util.Logger;

namespace Welvavex.Logic.UI.Frame
{
    public class SelectMapBaseFrame : GUIFrameDefaultImpl
    {
        /// <summary>
        /// Paths below the frame root to the gold and gem icons; PlayGetGoldAnim and PlayGetGemAnim
        /// look up the Animation component at these paths.
        /// </summary>
        public const string gold = "Anchor_LT/gold/gold_icon";
        public const string gem = "Anchor_LT/gem/gem_icon";

        /// <summary>
        /// Folder prefix for map prefabs; inside the AddFlag methods this field is hidden by their
        /// own resPath parameter.
        /// </summary>
        protected string resPath = "UI/Prefab/Map/";


        /// <summary>
        /// Taken from the main camera root in OnActive; the "as" cast leaves it null when that
        /// object has no PanWithMultiLayerSky.
        /// </summary>
        protected PanWithMultiLayerSky panComp;
        /// <summary>
        /// Last level object passed in by StageHome's onSelectLevel callback through OnSelectLevel.
        /// </summary>
        protected GameObject curSelectGo;
		/// <summary>
		/// Cleared in OnActive and set in OnBack2Home; it is public so other code can read whether
		/// the frame is leaving for home.
		/// </summary>
		public bool notRaycast;

        /// <summary>
        /// Stage id to level transform for the current map; ResetMapUI clears and rebuilds it on
        /// every call.
        /// </summary>
        protected  Dictionary<int, Transform> posDict = new Dictionary<int, Transform>();
        /// <summary>
        /// Child paths inside an island clone under which the boss flag and the level flag are
        /// found.
        /// </summary>
        protected string bossChildPoint = "uiPoint/bossPoint";

        protected string flagChildPoint = "uiPoint/flagPoint";
        /// <summary>
        /// FreshPveLevel only acts on transforms whose grandparent's name contains this text.
        /// </summary>
        protected string pveLevelName = "small";
 
        public SelectMapBaseFrame(int id)
            : base(id) {    
        }

        #region GUIFrame
        /// <summary>
        /// Subscribes every handler, fills the in-map UI, then refreshes the header. Delegates are
        /// multicast, so calling OnActive twice without OnDeactive in between would fire each
        /// handler twice; the lists here and in OnDeactive must stay in step.
        /// </summary>
        public override void OnActive() {
            base.OnActive();
            GUIEventMgr.funcs[(int)GUIFrameEventID.eHomeBuyPvpTime] += OnHomeBuyPvpTime;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eSelectMap2home] += OnBack2Home;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eHome2PlayerInfo] += UICommonUtil.OnHome2PlayerInfo;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eHomeBuyGold] += UICommonUtil.OnBuyGold;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eHomeBuyPower] += UICommonUtil.OnBuyPower;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eOnHomeVipFrame] += OnHomeVipFrame;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eHome2Quest] += OnHome2Quest;
            EventSystem.Instance().RegistEventListener("updataPower", updataUIPower);
            UICommonUtil.UpdateQuestBtn(GetRoot());
            // Sets the quest-button reminder; the chained FindChild calls throw if
            // Anchor_RT/QuestBtn/RemindRoot is missing from the prefab.
            Welvavex.Logic.UI.Frame.RemindShowFactory.GetPromptShow().UpdateRemind(ERemindType.eHomeQuest, null, GetRoot().transform.FindChild("Anchor_RT/QuestBtn/RemindRoot").gameObject, false);
            GUIEventMgr.EventRefreshUICB += OnEventRefreshQuestUICB;
            GUIEventMgr.EventRefreshUIAfterBuyCB += RefreshRes;

            StageHome.GetInstance().onSelectLevel += OnSelectLevel;
            IEventFactory.GetInstance().RegisterEvent(Util.Event_MetaDataChanged.EVENT_ID, OnDataChange_Meta);

            panComp = StageHome.GetInstance().GetMainCameraRootGo().GetComponent(typeof(PanWithMultiLayerSky)) as PanWithMultiLayerSky;

            // ShowUIInMap runs before RefreshUI, the same order Refresh uses.
            ShowUIInMap();
            RefreshUI();


            IEventFactory.GetInstance().RegisterEvent(Util.Event_RefreshForce.EVENT_ID, RefreshForce);
            IEventFactory.GetInstance().RegisterEvent(Util.Event_ShowMarquee.EVENT_ID, ShowMarquee);
            IEventFactory.GetInstance().RegisterEvent(Util.Event_RefreshNameAndIcon.EVENT_ID, RefreshNameAndIcon);
            notRaycast = false;
            // Called once here with null so a marquee shows right away, without waiting for the
            // first ShowMarquee event.
            ShowMarquee(null);
        }

      
        /// <summary>
        /// Removes exactly what OnActive added, and calls base.OnDeactive only after every handler
        /// is gone.
        /// </summary>
        public override void OnDeactive() {

            GUIEventMgr.funcs[(int)GUIFrameEventID.eHomeBuyPvpTime] -= OnHomeBuyPvpTime;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eSelectMap2home] -= OnBack2Home;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eHome2PlayerInfo] -= UICommonUtil.OnHome2PlayerInfo;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eHomeBuyGold] -= UICommonUtil.OnBuyGold;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eHomeBuyPower] -= UICommonUtil.OnBuyPower;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eHome2Quest] -= OnHome2Quest;
            GUIEventMgr.EventRefreshUICB -= OnEventRefreshQuestUICB;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eOnHomeVipFrame] -= OnHomeVipFrame;
            GUIEventMgr.EventRefreshUIAfterBuyCB -= RefreshRes;
            StageHome.GetInstance().onSelectLevel -= OnSelectLevel;
            IEventFactory.GetInstance().UnregisterEvent(Util.Event_MetaDataChanged.EVENT_ID, OnDataChange_Meta);
            IEventFactory.GetInstance().UnregisterEvent(Util.Event_ShowMarquee.EVENT_ID, ShowMarquee);
            IEventFactory.GetInstance().UnregisterEvent(Util.Event_RefreshForce.EVENT_ID, RefreshForce);
            IEventFactory.GetInstance().UnregisterEvent(Util.Event_RefreshNameAndIcon.EVENT_ID, RefreshNameAndIcon);
        
            EventSystem.Instance().UnregistEventListener("updataPower", updataUIPower);
            base.OnDeactive();
        }

        /// <summary>
        /// Handler for the "updataPower" event, so it returns quietly when the root is already
        /// gone. Shown energy is stored energy plus PowerTime's simulated regeneration. For example
        /// energy 30, simulatePower 2.5 and max 50 give the label "32.5/50" and a slider of 0.65;
        /// SetLabelDance gets the truncated 32.
        /// </summary>
        void updataUIPower(EventBase eb) {
            GameObject root = GetRoot();
            if (root == null)
            {
                return;
            }
            float simulatPower = LocalUserData.GetInstance().userListData.energy + PowerTime.GetInstance().simulatePower;
            float maxPower = Welvavex.Logic.UData.Formula_cs.getCurrentEnergyMax(LocalUserData.GetInstance().userListData.level);
            UILabel lab_power = root.transform.FindChild("Anchor_LT/PlayerAInfo/vitality/Label").gameObject.GetComponent<UILabel>();
            Formula_cs.SetLabelDance(lab_power, (int)simulatPower);
            lab_power.text = string.Format("{0}/{1}", simulatPower, maxPower);
            UISlider sli_power = root.transform.FindChild("Anchor_LT/PlayerAInfo/vitality/Progress Bar").gameObject.GetComponent<UISlider>();
            float percent = simulatPower / maxPower;
            // The ratio is clamped to 0..1, since simulated energy can exceed the maximum.
            if (percent > 1)
            {
                percent = 1;
            }
            if (percent<0)
            {
                percent = 0;
            }
            sli_power.value = percent;
        }
        /// <summary>
        /// VIP button handler; it runs the same step as the pay frame's OK button.
        /// </summary>
        void OnHomeVipFrame(GameObject go, UnityEngine.Object obj, string command) {
            PayFrame.ClickOK();
        }
        public void ShowMarquee(EventDataBase call) {
            MarqueeTool.GetInstance().ShowMarquee(GetRoot());
		}
		
        /// <summary>
        /// Load callback for the frame prefab. AddRef keeps the asset counted as in use while this
        /// instance lives, and SetRoot makes the instance what GetRoot returns from then on.
        /// </summary>
        protected void OnLoadUIFinished(string name, AssetRef asset) {
            GameObject go = InstantiateFrame(asset.Asset);

            //增加引用计数
            asset.AddRef();
            SetRoot(go);
        }
        #endregion

        /// <summary>
        /// Lets subclasses or callers redo the in-map UI and the header together without
        /// reactivating the frame.
        /// </summary>
        public virtual void Refresh() {
            ShowUIInMap();
            RefreshUI();
        }

        public virtual void OnSelectLevel(GameObject go) {
            curSelectGo = go;
        }
        /// <summary>
        /// Empty here; subclasses place their map markers in it.
        /// </summary>
        public virtual void ShowUIInMap() { }
        /// <summary>
        /// Runs after a purchase. Unlike RefreshUI it animates the numbers with SetLabelDance and
        /// clamps the energy bar at 0 instead of 0.01. It does not check for a null root.
        /// </summary>
        public void RefreshRes() {
            GameObject root = GetRoot();
            UILabel gold = root.transform.FindChild("Anchor_LT/gold/num").gameObject.GetComponent<UILabel>();
            Welvavex.Logic.UData.Formula_cs.SetLabelDance(gold, LocalUserData.GetInstance().userListData.gold);
            gold.text = LocalUserData.GetInstance().userListData.gold.ToString();
            UILabel diamond = root.transform.FindChild("Anchor_LT/gem/test").gameObject.GetComponent<UILabel>();
            Welvavex.Logic.UData.Formula_cs.SetLabelDance(diamond, LocalUserData.GetInstance().userListData.diamond);
            diamond.text = LocalUserData.GetInstance().userListData.diamond.ToString();

            float simulatPower = LocalUserData.GetInstance().userListData.energy + PowerTime.GetInstance().simulatePower;
            float maxPower = Welvavex.Logic.UData.Formula_cs.getCurrentEnergyMax(LocalUserData.GetInstance().userListData.level);
            UILabel lab_power = root.transform.FindChild("Anchor_LT/PlayerAInfo/vitality/Label").gameObject.GetComponent<UILabel>();
            Welvavex.Logic.UData.Formula_cs.SetLabelDance(lab_power, (int)simulatPower);
            lab_power.text = string.Format("{0}/{1}", simulatPower, maxPower);
            UISlider sli_power = root.transform.FindChild("Anchor_LT/PlayerAInfo/vitality/Progress Bar").gameObject.GetComponent<UISlider>();
            float percent = simulatPower / maxPower;
            if (percent > 1)
            {
                percent = 1;
            }
            if (percent<0)
            {
                percent = 0;
            }
            sli_power.value = percent;
        }

        /// <summary>
        /// Re-runs the same quest reminder update as OnActive whenever GUIEventMgr raises its
        /// refresh event.
        /// </summary>
        public void OnEventRefreshQuestUICB() {
            Welvavex.Logic.UI.Frame.RemindShowFactory.GetPromptShow().UpdateRemind(ERemindType.eHomeQuest, null, GetRoot().transform.FindChild("Anchor_RT/QuestBtn/RemindRoot").gameObject, false);
        } 
    

        /// <summary>
        /// Rebuilds the whole header from LocalUserData. It has no null-root guard, so it must only
        /// run while the frame has a root; it is reached from OnActive, Refresh and the
        /// metadata-changed event.
        /// </summary>
        public virtual void RefreshUI() {
            GameObject root = GetRoot();
            UILabel playerName = root.transform.FindChild("Anchor_LT/PlayerAInfo/PlayerName/PlayerAid").gameObject.GetComponent(typeof(UILabel)) as UILabel;
            playerName.text = LocalUserData.GetInstance().userListData.user_name;

            RefreshForce(null);

            //刷新金币和钻石
            UILabel gold = root.transform.FindChild("Anchor_LT/gold/num").gameObject.GetComponent<UILabel>();
            gold.text = LocalUserData.GetInstance().userListData.gold.ToString();
            UILabel diamond = root.transform.FindChild("Anchor_LT/gem/test").gameObject.GetComponent<UILabel>();
            diamond.text = LocalUserData.GetInstance().userListData.diamond.ToString();
            //VIP not open
            if (VIPData.GetInstance().IsOpenVIP) {
                UILabel lvl = GetRoot().transform.FindChild("Anchor_LT/PlayerAInfo/VIP/VipLab").GetComponent<UILabel>();
                lvl.text = LocalUserData.GetInstance().userListData.vip.ToString();
            }else {
                GetRoot().transform.FindChild("Anchor_LT/PlayerAInfo/VIP").gameObject.SetActive(false);
                GetRoot().transform.FindChild("Anchor_LT/PlayerAInfo/Exp/Exp_icon").gameObject.SetActive(false);
            }
 

            float simulatPower = LocalUserData.GetInstance().userListData.energy + PowerTime.GetInstance().simulatePower;
            float maxPower = Formula_cs.getCurrentEnergyMax(LocalUserData.GetInstance().userListData.level);
            UILabel lab_power = root.transform.FindChild("Anchor_LT/PlayerAInfo/vitality/Label").gameObject.GetComponent<UILabel>();
            lab_power.text = string.Format("{0}/{1}", simulatPower, maxPower);
            UISlider sli_power = root.transform.FindChild("Anchor_LT/PlayerAInfo/vitality/Progress Bar").gameObject.GetComponent<UISlider>();
            float percent = simulatPower / maxPower;
            if (percent > 1) {
                percent = 1;
            }
            // The lower bound is 0.01, so the bar never looks completely empty; energy 0 still
            // shows 1%.
            if (percent < 0.01f) {
                percent = 0.01f;
            }
            sli_power.value = percent;

             //刷新用户的经验值
            float currentExp =  LocalUserData.GetInstance().userListData.exp;
            float currLevelMaxExp = Formula_cs.getCurrentExpMax(LocalUserData.GetInstance().userListData.level);
            float nextLevelMaxExp = Formula_cs.getCurrentExpMax(LocalUserData.GetInstance().userListData.level + 1);

            UISlider expSlider = root.transform.FindChild("Anchor_LT/PlayerAInfo/Exp/Progress Bar").gameObject.GetComponent<UISlider>();

            // Progress is measured inside the current level. With exp 160, a current-level
            // threshold of 100 and a next-level threshold of 250, this gives 60/150 = 0.4.
            currentExp = currentExp - currLevelMaxExp;
            nextLevelMaxExp = nextLevelMaxExp - currLevelMaxExp;

            float percentExp = currentExp / nextLevelMaxExp;
            if (percentExp > 1) {
                percentExp = 1;
            }
            if( percentExp < 0.01f) {
                percentExp = 0.01f;
            }
            expSlider.value = percentExp;

            UILabel percent_label = root.transform.FindChild("Anchor_LT/PlayerAInfo/Exp/percent").gameObject.GetComponent(typeof(UILabel)) as UILabel;
            if (null != percent_label) {
                // The cast truncates, so 0.999 shows "99%" and the 0.01 floor shows "1%".
                percent_label.text = ( (int)(percentExp * 100) ).ToString() + "%";
            }

            UILabel levelTip = root.transform.FindChild("Anchor_LT/PlayerAInfo/playerA_Icon/Label").gameObject.GetComponent<UILabel>();
            levelTip.text = LocalUserData.GetInstance().userListData.level.ToString();

            string iconPath = UtilForFrame.GetPlayerHeadIcon();
      
            // The component is looked up by its type name, and the "as" cast gives null if it is
            // missing, which would throw on the next line.
            UITextureWrap tex = root.transform.Find("Anchor_LT/PlayerAInfo/playerA_Icon/icon").GetComponent("UITextureWrap") as UITextureWrap;
            // Synchronous load, so the new head icon replaces the old one within this call.
            tex.isAsyncLoad = false;
            tex.textureFileName = iconPath;
        }

        /// <summary>
        /// Also an event handler, so it guards against a missing root. The number shown is the
        /// player's force for the ePveAct formation.
        /// </summary>
        public void RefreshForce(EventDataBase call)
        {
            if (GetRoot() == null) {
                return;
            }
            UILabel lab = GetRoot().transform.FindChild("Anchor_LT/PlayerAInfo/Sword/sword_Lab").gameObject.GetComponent<UILabel>();
            lab.text = LocalUserData.GetInstance().GetPlayerShowForce(FormationType.ePveAct).ToString();
           
        }
        /// <summary>
        /// Updates only the name and head icon when the player renames or changes avatar, without a
        /// full RefreshUI.
        /// </summary>
        public void RefreshNameAndIcon(EventDataBase eventCB) {
            if (null == GetRoot()) {
                Logger.LogWarning("Error: getroot is null");
                return;
            }
             //刷新名字
            UILabel lab = GetRoot().transform.FindChild("Anchor_LT/PlayerAInfo/PlayerName/PlayerAid").gameObject.GetComponent<UILabel>();
            lab.text = LocalUserData.GetInstance().userListData.user_name;

            //刷新头像
            UITextureWrap spr_icon = GetRoot().transform.Find("Anchor_LT/PlayerAInfo/playerA_Icon/icon").GetComponent("UITextureWrap") as UITextureWrap;

            string iconPath = UtilForFrame.GetPlayerHeadIcon();
            spr_icon.isAsyncLoad = false;
            spr_icon.textureFileName = iconPath;
        }
        #region btn events

        /// <summary>
        /// Ignored while the frame manager is still activating a frame. Otherwise it marks the
        /// frame as leaving, lifts the newbie touch lock, clears any drop-info display back to
        /// normal difficulty, and asks StageHome to switch to the home view.
        /// </summary>
        protected virtual void OnBack2Home(UnityEngine.GameObject go, UnityEngine.Object obj, string command) {
            if(GUIFrameMgrFactory.GetInstance().IsBusyActiving()) {
                return;
            }

			notRaycast = true;
            NewbieCommon.FORBID_TOUCH_LEVEL = false;
            if(LocalUserData.GetInstance().dropInfodata.ishow) {
                LocalUserData.GetInstance().UpdataDropInfo(false, 0, 0, 0, EStageDifficulty.eNormal);
            }
            StageHome.GetInstance().ShowMap2Home();
        }


        /// <summary>
        /// UnlockNewFeature decides whether the quest feature is open; the quest frame is only
        /// opened when it returns true.
        /// </summary>
        private void OnHome2Quest(UnityEngine.GameObject go, UnityEngine.Object obj, string command) {
            if(!UICommonUtil.UnlockNewFeature(EHomeFeature.eHomeQuest, true)){
                return;
            }
            GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eQuestFrame, false, null);
        }

        #endregion

        /// <summary>
        /// Gives a level transform a "no player" twin inside its island prefab's "root" child. The
        /// twin is looked up by the level's name, so repeated calls reuse one clone instead of
        /// making more. The clone has its stage data cleared, its flags hidden, its lock set from
        /// showLock, and it is greyed. The original transform is then hidden. Nothing happens when
        /// the level has no UserDataForLevel or no prefab.
        /// </summary>
        protected virtual void CloneAndHangFlag2Island(Transform parent, bool showLock = true) {
            Transform source_play = null;
            UserDataForLevel ud = parent.GetComponent(typeof(UserDataForLevel)) as UserDataForLevel;
            if (null == ud || null == ud.prefab) {
                return;
            }
            Transform todoPrefab = ud.prefab.transform.FindChild("root");
         
            if (null == (source_play = todoPrefab.FindChild(parent.gameObject.name))) {
                //从parent中clone出一个到无玩家状态
                GameObject plane = UnityEngine.Object.Instantiate(parent.gameObject,  Vector3.zero, Quaternion.identity) as GameObject;
                source_play = plane.transform;
                plane.name = parent.gameObject.name;

                source_play.parent = todoPrefab;
                source_play.position = parent.position;
            }

            UserDataForLevel textUserDataForLevel = source_play.GetComponent(typeof(UserDataForLevel)) as UserDataForLevel;
            // Clearing the stage data detaches the island from any level until AddFlag2Island
            // binds new data.
            textUserDataForLevel.stageListData = null;

            Transform tran = source_play.FindChild(flagChildPoint + "/flag_pve_level_island");
            if (null != tran) {
                tran.gameObject.SetActive(false);
            }

            tran = source_play.FindChild("Island_lock");
            if (null != tran) {
                tran.gameObject.SetActive(showLock);
            }
            tran = source_play.FindChild(bossChildPoint + "/flag_pve_occupied_boss_island");
            if (null != tran) {
               
               tran.gameObject.SetActive(false);
               // Zero stars turns off every star and the star background under the boss flag.
               ShowStar(0, tran);
            }
			
            EnableIsland(source_play, false);
            
            // Only the clone stays visible; the original level transform is hidden.
            parent.gameObject.SetActive(false);
            FreshPveLevel(source_play);
        }

        /// <summary>
        /// Applies map difficulty to a level transform whose grandparent name contains
        /// pveLevelName. On hard difficulty the parent is hidden and the result is true. On normal
        /// it is shown and the result is false. Any other difficulty fails the assert and returns
        /// false. It also returns false for a null transform or a name that does not match.
        /// </summary>
        public bool FreshPveLevel(Transform pveLevelTran) {
            if (null == pveLevelTran) {
                return false;
            }
            if (!pveLevelTran.parent.parent.name.Contains(pveLevelName))
            {
                return false;
            }

            
            EStageDifficulty diff = IGameMapFactory.GetInstance().GetCurMapDifficulty();

            if (diff == EStageDifficulty.eHard) {
                pveLevelTran.parent.gameObject.SetActive(false);
                return true;
            } else if (diff == EStageDifficulty.eNormal) {
                pveLevelTran.parent.gameObject.SetActive(true);
                return false;
            } else {
                Logger.Assert(false, " wrong Difficulty! ");
            }
            return false;
        }
		
        /// <summary>
        /// Enables star1..star(starNum) and disables the rest up to star3, skipping missing
        /// children. For starNum 2, star1 and star2 show, star3 hides and starbg shows.
        /// </summary>
        protected void ShowStar(int starNum, Transform flagTran) {
            for (int i = 1; i <= 3; ++i) {
                Transform tran = flagTran.FindChild("star" + i.ToString());
                if (null == tran) {
                    continue;
                }
                tran.GetComponent<UISprite>().enabled = (i <= starNum);
            }
            Transform starbg = flagTran.FindChild("starbg");
            if (null != starbg) {
                starbg.GetComponent<UISprite>().enabled = starNum > 0;
            }

        }
        /// <summary>
        /// Requires that CloneAndHangFlag2Island has already made the clone; otherwise source_play
        /// stays null and the FindChild call throws. An existing flag is found under child_point by
        /// the file name of resPath without extension. If none exists, the asset is loaded and
        /// instantiated and named after the asset. The flag is then parented to the child point, or
        /// to the clone when that point is missing, and raised by vertical_offset.
        /// </summary>
        protected void AddFlag2Island(string resPath, Transform parent, out GameObject flagGo, out Transform cloneParent, string child_point = "", int vertical_offset = 0) {
            Transform source_play = null;
            UserDataForLevel ud = parent.GetComponent(typeof(UserDataForLevel)) as UserDataForLevel;
            if (null != ud && null != ud.prefab) {
                Transform todoPrefab = ud.prefab.transform.FindChild("root");
                source_play = todoPrefab.FindChild(parent.name);
              }

            Transform plane = null;
            GameObject ins = null;
            // With child_point "uiPoint/flagPoint" and a resPath whose file name is "flag", the
            // search path becomes "uiPoint/flagPoint/flag"; an empty child_point searches the
            // clone directly.
            string root = string.IsNullOrEmpty(child_point) ?
                string.Empty : child_point + "/";
            if (null == (plane = source_play.FindChild(root + Path.GetFileNameWithoutExtension(resPath)))) {
                AssetRef ass = IResFact.Inst().LoadAssetImmediately(resPath, true);
                ins = UnityEngine.Object.Instantiate(ass.Asset, Vector3.zero, Quaternion.identity) as GameObject;
                ins.name = ass.Asset.name;
                plane = ins.transform;
            }
       
            ins = plane.gameObject;
            ins.SetActive(true);
            Transform cploneParent = source_play;
            if (!string.IsNullOrEmpty(child_point)) { 
                Transform child = source_play.FindChild(child_point);
                if (null != child) {
                    cploneParent = child;
                }
            }
            ins.transform.parent = cploneParent;
            ins.transform.localPosition = new Vector3(0, vertical_offset, 0);

            // cloneParent returns the island clone itself, not the child point the flag was
            // attached to.
            cloneParent = source_play;
            flagGo = ins;
        }

        /// <summary>
        /// Also binds levelData to the clone, hides its lock and turns its BoxCollider back on. The
        /// clone must have an Island_lock child and a BoxCollider, or these lines throw.
        /// </summary>
        protected GameObject AddFlag2Island(string resPath, Transform parent, StageListData levelData, string child_point = "",int vertical_offset = 0) {
            GameObject ins = null;
            Transform plane = null;

            AddFlag2Island(resPath, parent, out ins, out plane, child_point, vertical_offset);
            UserDataForLevel ud = plane.GetComponent(typeof(UserDataForLevel)) as UserDataForLevel;
            ud.stageListData = levelData;
            plane.FindChild("Island_lock").gameObject.SetActive(false);
            BoxCollider bc = plane.GetComponent(typeof(BoxCollider)) as BoxCollider;
            bc.enabled = true;
            return ins;
        }

        /// <summary>
        /// Same placement as AddFlag2Island, but the result is shrunk to a tenth of its size and no
        /// level data or collider is touched.
        /// </summary>
        protected GameObject AddNewFeature2Island(string resPath, Transform parent,string child_point = "", int vertical_offset = 0)
        {
            GameObject ins = null;
            Transform plane = null;
            AddFlag2Island(resPath,parent, out ins,out plane,child_point , vertical_offset);
            ins.transform.localScale = new Vector3(0.1f,0.1f,0.1f);
            return ins;   
        }

        /// <summary>
        /// Places a flag directly under parent instead of on an island clone. The asset's reference
        /// count is raised for the new instance. The prefab must carry UserDataForLevel, which
        /// receives levelData.
        /// </summary>
        protected GameObject AddFlag(string resPath, Transform parent, StageListData levelData) {

            AssetRef flagRef = IResFact.Inst().LoadAssetImmediately(resPath, true);
            flagRef.AddRef();

            GameObject ins = UnityEngine.Object.Instantiate(flagRef.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            ins.transform.parent = parent.transform;
            ins.transform.localPosition = Vector3.zero;

            UserDataForLevel ud = ins.GetComponent<UserDataForLevel>();
            ud.stageListData = levelData;
            return ins;
        }

        /// <summary>
        /// Enabling an island only means colouring it; disabling it turns the building black.
        /// </summary>
        protected void EnableIsland(Transform parent, bool aEnable) {

            ShowIslandColored(parent, aEnable);
        }

        /// <summary>
        /// Colours the island prefab referenced by parent's UserDataForLevel, so parent must carry
        /// that component with a prefab set.
        /// </summary>
        protected void ShowIslandColored(Transform parent, bool colored) {
            UserDataForLevel ud = parent.GetComponent(typeof(UserDataForLevel)) as UserDataForLevel;

            StageHome.GetInstance().ChangeBuildingColor(ud.prefab, colored ? StageHome.EBuildColor.eColor : StageHome.EBuildColor.eBlack);

        }

    
        #region 重置地图内容

        /// <summary>
        /// Must run while StageHome is the current stage. It first resets every level of the
        /// previous map to unlocked, flagless clones, then rebuilds posDict for the current map and
        /// resets those levels with locks shown. Subclasses add flags afterwards.
        /// </summary>
        public virtual void ResetMapUI() {
            StageHome stage = StageMgr.Inst().GetCurStage() as StageHome;
            if (!Logger.Assert(null != stage, "error! now is not in StageHome!")) {
                return;
            }

            //重置上一张地图上的内容
            int lastMap = IGameMapFactory.GetInstance().GetLastMap();
            // The previous map's info is looked up with the current map difficulty.
            map_info.map_info_data lastMapInfo = Formula_cs.GetMapInfo(lastMap, (int)IGameMapFactory.GetInstance().GetCurMapDifficulty());
            if (Logger.Assert(null != lastMapInfo, "no map_res_Id!")) {
                Transform lastRootTran = stage.GetMapRootGo().transform.FindChild("Levels_Group/map" + lastMapInfo.map_res_id);
                if (null != lastRootTran) {
                    int lastChildCount = lastRootTran.childCount;
                    for (int i = 0; i < lastChildCount; ++i) {
                        Transform tripleTran = lastRootTran.GetChild(i);
                        CloneAndHangFlag2Island(tripleTran, false);
                    }

                } else {
                    // The warning names the map id, while the lookup used map_res_id.
                    Logger.LogWarning("Warning! Last map[" + lastMap + "] Levels_Group/map" + lastMap + " not exist!");
                }
            }

            int curMap = IGameMapFactory.GetInstance().GetCurMap();
            // Map id 0 means there is no current map, so only the previous map is reset.
            if (0 == curMap) {
                return;
            }
            map_info.map_info_data mapInfo = Formula_cs.GetMapInfo(curMap, (int)IGameMapFactory.GetInstance().GetCurMapDifficulty());
            if (Logger.Assert(null != mapInfo, "no map_res_Id!")) {
                Transform rootTran = stage.GetMapRootGo().transform.FindChild("Levels_Group/map"+ mapInfo.map_res_id);
                // Uses Unity's implicit null test on the transform.
                if (rootTran) {
                    int childCount = rootTran.childCount;
                    // Each child's name after its first seven characters must be a stage id; for a
                    // name with a seven-character prefix followed by "12", the key is 12. A
                    // shorter name or non-numeric text throws, and two children with the same id
                    // make Add throw.
                    posDict.Clear();
                    for (int i = 0; i < childCount; ++i) {
                        Transform tripleTran = rootTran.GetChild(i);
                        int stageid = Convert.ToInt32(tripleTran.name.Substring(7));
                        posDict.Add(stageid, tripleTran);
                    }

                    foreach (KeyValuePair<int, Transform> pair in posDict) {
                        CloneAndHangFlag2Island(pair.Value, true);
                    }
                } else {
                    Logger.Assert(false, "error! not found Levels_Group/map" + curMap);
                }
            }
        }

        #endregion
        /// <summary>
        /// Sets the GoldNewGet clip to play once, then Play() with no name starts the component's
        /// default clip; the clip must exist or the indexer returns null.
        /// </summary>
        protected void PlayGetGoldAnim() {
            Animation anim = GetRoot().transform.Find(gold).gameObject.GetComponent<Animation>();
                       
            AnimationState newState2 = anim["GoldNewGet"];
            newState2.wrapMode = WrapMode.Once;
            anim.Play();            
        }

        /// <summary>
        /// Same as the gold animation, using the GemNewGet clip on the gem icon.
        /// </summary>
        protected void PlayGetGemAnim() {
            Animation anim = GetRoot().transform.Find(gem).gameObject.GetComponent<Animation>();

            AnimationState newState2 = anim["GemNewGet"];
            newState2.wrapMode = WrapMode.Once;
            anim.Play();            
        }

        /// <summary>
        /// Any metadata change redraws the whole header.
        /// </summary>
        void OnDataChange_Meta(EventDataBase data) {
            RefreshUI();
        }

        /// <summary>
        /// GetBuyPvpTimeMes decides whether buying is allowed and otherwise fills resultMes, which
        /// is shown as a tip. When every allowed purchase is used up, a VIP prompt with an OK
        /// button leading to the pay frame appears instead. Otherwise the confirm frame opens, and
        /// its callback fills it with the cost, 5, the remaining count and the total. For example,
        /// total 10 and bought 3 show 7 remaining.
        /// </summary>
        void OnHomeBuyPvpTime(UnityEngine.GameObject go, UnityEngine.Object obj, string command) {
            string resultMes = string.Empty;
            if (Formula_cs.GetBuyPvpTimeMes(ref resultMes)) {
                if (LocalUserData.GetInstance().pvpRemainCount.buyTimes == LocalUserData.GetInstance().pvpRemainCount.totalBuyTimes) {
                    string msgText = string.Empty;
                    string count = string.Empty;
                    string unit = string.Empty;
                    VIPData.GetInstance().GetVipFrameText(101171, LocalUserData.GetInstance().pvpRemainCount.buyTimes, ref msgText, ref count, ref unit);
                    MessageBox.Show(msgText, EMsgBoxType.eOkAndCancelBtn, PayFrame.ClickOK, null, unit, count, false);
                } else {
                    GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eConfirmPurchaseFrame, false, delegate() {
                        ConfirmPurchaseFrame confirmFrame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eConfirmPurchaseFrame) as ConfirmPurchaseFrame;
                        playerPvpCount countData = LocalUserData.GetInstance().pvpRemainCount;
                        confirmFrame.UpdateUI(EHomeGoodType.eBuyResPvpChallenge, LocalUserData.GetInstance().pvpRemainCount.buyTimesCost, 5,countData.totalBuyTimes - countData.buyTimes, countData.totalBuyTimes);
                    });
                }
            } else {
                MessageBox.Show(resultMes, EMsgBoxType.eTips, null, null, string.Empty, string.Empty, false);
            }
        }

        /// <summary>
        /// The Android back key does the base close and then goes home; OnBack2Home still returns
        /// early while a frame is activating.
        /// </summary>
        public override void CloseByAndroidBackBtn() {
            base.CloseByAndroidBackBtn();
            OnBack2Home(null,null,string.Empty);
        }
    }
}
