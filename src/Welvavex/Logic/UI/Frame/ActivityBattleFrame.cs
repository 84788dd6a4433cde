/*
 * Activity detail panels shown inside the activity screen. ActivityContentFrame holds activityId
 * and looks up the matching ActivityInfo in the local user's activity dictionary.
 * ActivityBattleFrame loads the ActivityInfo prefab synchronously and fills the description,
 * picture, challenge count, open time and rewards when it activates. On the eJoinActivity event it
 * runs feature, stage, level and count checks before forwarding to the time-limit battle frame.
 * ActDottContentFrame reuses that layout but swaps the checks, counts and destination frame.
 * ActivityTakingFrame loads the same prefab asynchronously, shows a reduced layout and sends Join
 * to the PVP map selection frame.
 */
using ZensaRix.UI;
using UnityEngine;
using Welvavex.Logic.UData;
using ZensaRix.MLan;
using ZensaRix.Res;
using ZensaRix.Event;
using System.Collections.Generic;
using ZensaRix.Util;
using ZensaRix.Db;

namespace Welvavex.Logic.UI.Frame
{
    /// <summary>
    /// 战斗活动 界面
    /// </summary>
    public class ActivityBattleFrame : ActivityContentFrame
    {
        /// <summary>
        /// Holds the loaded prefab while the frame lives. OnLoadFinished adds a reference and
        /// OnRelease releases it and clears the field, so each load is matched by one release.
        /// </summary>
        private AssetRef frameAsset = null;
        /// <summary>
        /// The same prefab path ActivityTakingFrame uses; both classes fill the same node layout
        /// through their own private copies.
        /// </summary>
        private string prefabPath = "UI/Prefab/Layer_Background/Activity/ActivityFrame/Prefab/ActivityInfo.prefab";
        /// <summary>
        /// 开启时间
        /// </summary>
        private string openLimitLabelPath = "lable/time";
        /// <summary>
        /// 内容
        /// </summary>
        private string ContentLabelPath = "right/ContentPanel/Text/text";
        /// <summary>
        /// 奖励图标文字路径
        /// </summary>
        private string giftRoot = "Gift/root{0}";
        /// <summary>
        /// 图片根路径
        /// </summary>
        private string picFileRootPath = string.Empty;
        /// <summary>
        /// 活动类型玩法说明
        /// </summary>
        private string titleExplainPath = "lable/title_rule";
        /// <summary>
        /// The id goes to the base frame and is separate from activityId, which callers set on the
        /// public field before the panel is shown.
        /// </summary>
        public ActivityBattleFrame(int id) : base(id) { 
        }
        

        #region GUIFrameDefaultImpl
        public override void OnInitOnce()
        {
            base.OnInitOnce();
        }

        public override void OnActive()
        {
            base.OnActive();
            // Join runs whenever eJoinActivity fires while this panel is active. Both OnDeactive
            // and OnDeactiveEvent remove it again; removing a handler that is not subscribed
            // leaves the delegate unchanged, so running both paths is harmless.
            GUIEventMgr.funcs[(int)GUIFrameEventID.eJoinActivity] += Join;

            // Needs the root built by OnLoadFinished; without a root it asserts and returns
            // without drawing anything.
            FreshContent();
        }

        public override void OnDeactive()
        {
            base.OnDeactive();
            GUIEventMgr.funcs[(int)GUIFrameEventID.eJoinActivity] -= Join;
        
        }

        public override void OnDeactiveEvent()
        {
            GUIEventMgr.funcs[(int)GUIFrameEventID.eJoinActivity] -= Join;
        }

		public override void OnLoadAsset()
		{
			base.OnLoadAsset();
			
			// Loads synchronously and calls OnLoadFinished directly with an empty name, so the
			// root exists as soon as OnLoadAsset returns.
			OnLoadFinished(string.Empty, IResFact.Inst().LoadAssetImmediately(prefabPath, true));
		}

        /// <summary>
        /// 资源加载完成
        /// </summary>
        protected void OnLoadFinished(string name, AssetRef asset)
        {
			
			this.frameAsset = asset;
			// Keeps the asset alive for the frame's lifetime; balanced by the Release call in
			// OnRelease.
			frameAsset.AddRef();
			
            GameObject go = InstantiateFrame(asset.Asset);
            SetRoot(go);
        }
        
        public override void OnRelease()
        {
            base.OnRelease();
            if (null != this.frameAsset)
            {
                this.frameAsset.Release();
                this.frameAsset = null;
            }
        }
        #endregion
        /// <summary>
        /// 加入
        /// </summary>
        public virtual void Join(GameObject btnGo, UnityEngine.Object obj, string command)
        {
            
            // Types 1, 2 and 3 first require the eInstance main feature. Each type then requires
            // its own home feature: 1 needs eGoldInstance, 2 needs eRuneInstance and 3 needs
            // eArrivalInstance. Any failed check returns without forwarding.
            if (GetActivityInfo().info.act_type == 1 || GetActivityInfo().info.act_type == 2 || GetActivityInfo().info.act_type == 3)
            {
                if (!LocalUserData.GetInstance().GetMainFeatureStatus(EMainFeature.eInstance))
                {
                    return;
                }
            }

            if (1 == GetActivityInfo().info.act_type)
            {
                if (!UICommonUtil.UnlockNewFeature(EHomeFeature.eGoldInstance))
                {
                    return;
                }

            }
            else if (2 == GetActivityInfo().info.act_type)
            {
                if (!UICommonUtil.UnlockNewFeature(EHomeFeature.eRuneInstance))
                {
                    return;
                }

            }
            else if (3 == GetActivityInfo().info.act_type)
            {
                if (!UICommonUtil.UnlockNewFeature(EHomeFeature.eArrivalInstance))
                {
                    return;
                }
            }
            // The stage window for this activity must be open; true is passed through as the
            // second argument.
            if (!Formula_cs.IsLimitStageOpen(activityId, true))
            {
                return;
            }
           
            int limit = 0;
            int left = 0;
            // limit and left come back as out values alongside the stage data, whose level and
            // open_time are read below.
            StageActivityInfo stageActData = LocalUserData.GetInstance().GameActInstance.GetActLimitById(activityId, out limit, out left);
            //等级不够
            if (LocalUserData.GetInstance().userListData.level < stageActData.stageInfoData.level)
            {
                // Text 60001 is formatted with the required stage level as its only argument.
                MessageBox.Show(MLangMgr.Inst().GetTextById(60001, new string[] { stageActData.stageInfoData.level.ToString() }), EMsgBoxType.eTips);
                return;
            }
            //次数不够
            if (limit > 0 && left <= 0)
            {
                MessageBox.Show(MLangMgr.Inst().GetText(101113), EMsgBoxType.eTips);
                return;
            }
            ForwardActFrame();
        }

        protected virtual void ForwardActFrame() { 
            // ActivityId is set on the target frame before ForwardFrame, so the battle frame opens
            // for this activity.
            TimeLimitBattleBaseFrame staFrame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eTimeLimitBattleFrame) as TimeLimitBattleBaseFrame;
            staFrame.ActivityId = activityId;
            GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eTimeLimitBattleFrame);
        }

        /// <summary>
        /// 更新界面
        /// </summary>
        protected virtual void FreshContent()
        {
            if (null == GetRoot())
            {
                Logger.Assert(false, " Root Go is Null! ");
                return;
            }

			#region 双倍特权
			if(GetActivityInfo().info.act_type == 1) 
			{
         		// The Double node is toggled only for types 1 and 2, using DoubleOpening with 25
         		// and 26 respectively. For every other type its active state is left unchanged.
         		GetRoot().transform.Find("Double").gameObject.SetActive(Formula_cs.DoubleOpening(25));
			}
			if(GetActivityInfo().info.act_type == 2) 
			{
         		GetRoot().transform.Find("Double").gameObject.SetActive(Formula_cs.DoubleOpening(26));
			}
			#endregion

            //活动内容
            UILabel lable = GetRoot().transform.FindChild(ContentLabelPath).GetComponent(typeof(UILabel)) as UILabel;
            // Every later read of GetActivityInfo().info assumes activityId is present in the
            // dictionary, because the null result is not checked here.
            lable.text =  MLangMgr.Inst().GetText(GetActivityInfo().info.des);

            lable = GetRoot().GetComponent(typeof(UILabel)) as UILabel;

            //活动图片
            UITextureWrap pic = GetRoot().transform.FindChild("right/Pic1").GetComponent(typeof(UITextureWrap)) as UITextureWrap;
            
            int titleHelp = GetActivityInfo().info.des_title;
            // A des_title of 0 means there is no rule title, so the label is cleared instead of
            // looking up text 0.
            GetRoot().transform.FindChild(titleExplainPath).GetComponent<UILabel>().text = titleHelp == 0 ? string.Empty : MLangMgr.Inst().GetText(titleHelp);

            // Whether the activity is open drives the picture shader, the count row and the ok
            // button below.
            bool enable = LocalUserData.GetInstance().GameActInstance.IsOpenActivity(GetActivityInfo());
            
            //运行期 切换shader
            if (enable)
            {
                // An open activity draws its picture with Unlit/Texture; a closed one uses
                // Custom/ImageEffect.
                pic.TexShader = Shader.Find("Unlit/Texture");
            }
            else
            {
                pic.TexShader = Shader.Find("Custom/ImageEffect");
            }
            pic.isAsyncLoad = false;
            // Loaded synchronously. picFileRootPath is empty, so a pic1 of "act_01" gives
            // "act_01.png".
            pic.textureFileName = picFileRootPath +  GetActivityInfo().info.pic1 + ".png";

            //关卡可挑战次数
            int limitTimes = 0;
            int leftTimes = 0;
            int open_time = 0;

            GetLimitTimes(out limitTimes,out leftTimes,out open_time);

            // A limit of -1 hides the whole count row. Otherwise it reads "left/limit" (left 2 and
            // limit 5 give "2/5") and shows only while the activity is open.
            if (limitTimes == -1 )
            {
                GetRoot().transform.FindChild("lable/title_limit").gameObject.SetActive(false);
                GetRoot().transform.FindChild("lable/time1").gameObject.SetActive(false);
            }
            else
            {
                lable = GetRoot().transform.FindChild("lable/time1").GetComponent(typeof(UILabel)) as UILabel;
                lable.text = leftTimes.ToString() + "/" + limitTimes.ToString();
				lable.gameObject.SetActive(enable);
                GetRoot().transform.FindChild("lable/title_limit").gameObject.SetActive(enable);
            }
            //开启时间 天/次
            if (GetActivityInfo().info.act_type == 3)
            {
                lable = GetRoot().transform.FindChild(openLimitLabelPath).GetComponent(typeof(UILabel)) as UILabel;

                // Type 3 takes its period from welfare entry 39 instead of open_time. Both date
                // strings are split on '/', and each must have at least five parts: the first five
                // of the begin date and the first five of the end date fill the ten arguments of
                // text 910911.
                WelfAcvitityData _dalnianData = WelfareAwardData.Inst().dataDic[39];
                string _begin = _dalnianData.activityData.dateBegin;
                string _end = _dalnianData.activityData.dateEnd;
                string[] _arrayOfBegin = _begin.Split('/');
                string[] _arrayOfEnd = _end.Split('/');

                lable.text = MLangMgr.Inst().GetTextById(910911, args: new string[] { _arrayOfBegin[0].ToString(), _arrayOfBegin[1].ToString(), _arrayOfBegin[2].ToString(), _arrayOfBegin[3].ToString(), _arrayOfBegin[4].ToString(), _arrayOfEnd[0].ToString(), _arrayOfEnd[1].ToString(), _arrayOfEnd[2].ToString(), _arrayOfEnd[3].ToString(), _arrayOfEnd[4].ToString() });
            }
            else
            {
                lable = GetRoot().transform.FindChild(openLimitLabelPath).GetComponent(typeof(UILabel)) as UILabel;
                // An open_time of 0 hides the open-time label; any other value is formatted by
                // GetActValidStr.
                if (open_time == 0)
                {
                    lable.gameObject.SetActive(false);
                }
                else
                {
                    lable.gameObject.SetActive(true);
                    lable.text = LocalUserData.GetInstance().GameActInstance.GetActValidStr(GetActivityInfo(), open_time);
                }
            }

            // The ok button, which raises the join event, is enabled only while the activity is
            // open.
            UtilForFrame.EnabelBtn(GetRoot().transform.FindChild("okBtn").gameObject, enable);

            ShowAwardItem();
        }

        /// <summary>
        /// 获取活动中关卡剩余可挑战次数
        /// </summary>
        /// <returns></returns>
        protected virtual void GetLimitTimes(out int limit, out int left, out int open_time) {

            // These defaults satisfy the out rules; the call below overwrites limit and left.
            // ActDottContentFrame overrides this method with its own counts.
            limit = 0;
            left = 0;
            StageActivityInfo stageActData = LocalUserData.GetInstance().GameActInstance.GetActLimitById(activityId, out limit, out left);
            // Feeds the open-time label in FreshContent; a value of 0 there hides the label.
            open_time = stageActData.stageInfoData.open_time;
        }

        /// <summary>
        /// 显示奖励
        /// </summary>
        private void ShowAwardItem() {
            // Reads columns reward1 to reward4 in order, skipping negative values and repeats;
            // zero is kept. For example, 100, -1, 100, 200 gives [100, 200], which fills
            // Gift/root1 and Gift/root2.
            int maxAward = 4;
            ActivityInfo data = GetActivityInfo();
            if (data == null) {
                Logger.Assert(false, " No data for StageActivityInfo! ");
                return;
            }
            List<int> infoAward = new List<int>();
            int infoValue = -1;
            for (int i = 0; i < maxAward; i++) {

                infoValue = (int)Formula_cs.GetSpeColValue(data.info, "reward" + (i + 1));
                if (0 > infoValue) {
                    continue;
                }
                if (infoAward.Contains(infoValue))
                {
                    continue;
                }
                infoAward.Add(infoValue);
                if (maxAward <= infoAward.Count) {
                    break;
                }
            }
            // With no rewards, only the reward title is hidden, and the gift roots keep whatever
            // they last showed.
            if (0 >= infoAward.Count) {
                EnableReward(false);
                return;
            }
            else
            {
                EnableReward(true);
            }
            maxAward = Mathf.Min(maxAward, infoAward.Count);
            GameObject root;
            // Node names are 1-based (root1 to root4) while the list index is i - 1.
            for (int i = 1; i <= maxAward; ++i) {
                root = GetRoot().transform.FindChild(string.Format(giftRoot, i)).gameObject;
                // The id type decides how DrawGiftByType renders each reward into its root.
                EIDType idType = Formula_cs.GetIdType(infoAward[i - 1]);
                UICommonUtil.DrawGiftByType(idType, infoAward[i - 1], 0, root);
            }
        }

        /// <summary>
        /// 活动界面 是否才显示 奖励项目
        /// 修改静态数据、动态数据后 会清空界面数据
        /// 需要重新显示奖励
        /// </summary>
        /// <param name="enable"></param>
        public void EnableReward(bool enable)
        {
            // Toggles only the reward title; the gift icons themselves are drawn or left as they
            // are by ShowAwardItem.
            if (null == GetRoot())
            {
                Logger.Assert(false, "activityBattleFrame root is Null!");
                return;
            }
            GetRoot().transform.FindChild("lable/title_reward").gameObject.SetActive(enable);
        }
    }
    /// <summary>
    /// 活动内容 界面
    /// </summary>
    public class ActivityContentFrame : GUIFrameDefaultImpl
    {
		/// <summary>
		/// 界面活动编号
		/// </summary>
		public int activityId = 0;

        public ActivityContentFrame(int id) : base(id) { 
        }

        /// <summary>
        /// 当前活动信息
        /// </summary>
        /// <returns></returns>
        protected virtual ActivityInfo GetActivityInfo()
        {
            // Returns null when the dictionary is missing or lacks activityId. ShowAwardItem
            // checks for that null; the other callers here read .info directly, so a valid
            // activityId is their precondition.
            if (null == LocalUserData.GetInstance().GameActInstance.ActivityDataDic || !LocalUserData.GetInstance().GameActInstance.ActivityDataDic.ContainsKey(activityId)) { 
                return null;
            }
            return LocalUserData.GetInstance().GameActInstance.ActivityDataDic[activityId];
        }


        /// <summary>
        /// 资源释放
        /// </summary>
        public virtual void OnDeactiveEvent() { 
        }
        /// <summary>
        /// 安卓返回按钮
        /// </summary>
        public override void CloseByAndroidBackBtn() {
            // Back-button handling is handed to the frame registered as eGameActivityFrame rather
            // than closing this panel on its own.
            GameActivityFrame gameAct = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eGameActivityFrame) as GameActivityFrame;
            gameAct.CloseByAndroidBackBtn();
        }

    }
    /// <summary>
    /// 活动卷轴类型 界面
    /// </summary>
    public class ActivityTakingFrame : ActivityContentFrame
    {

        public ActivityTakingFrame(int id) : base(id) { 
        }

		#region GUIFrameDefaultImpl
        /// <summary>
        /// Private copies of the paths used in ActivityBattleFrame, because private fields are not
        /// inherited across these sibling classes.
        /// </summary>
        private string prefabPath = "UI/Prefab/Layer_Background/Activity/ActivityFrame/Prefab/ActivityInfo.prefab";
		/// <summary>
		/// 开启时间
		/// </summary>
		private string openLimitLabelPath = "lable/time";
		/// <summary>
		/// 内容
		/// </summary>
		private string ContentLabelPath = "right/ContentPanel/Text/text";
		/// <summary>
		/// 图片根路径
		/// </summary>
		private string picFileRootPath = string.Empty;
		
        public override void OnInitOnce()
        {
            base.OnInitOnce();
        }

        public override void OnActive()
        {
            base.OnActive();
            // Ref runs before the handler is added, and it quietly returns if the asynchronously
            // loaded root is not built yet.
            Ref();
            GUIEventMgr.funcs[(int)GUIFrameEventID.eJoinActivity] += Join;
        }

        public override void OnDeactive()
        {
            base.OnDeactive();
            // Pairs with the subscription in OnActive.
            GUIEventMgr.funcs[(int)GUIFrameEventID.eJoinActivity] -= Join;
        }

        /// <summary>
        /// 加入
        /// </summary>
        public void Join(GameObject btnGo, UnityEngine.Object obj, string command)
        {
            // Type 7 additionally requires the eFight4Gem main feature. Every type then needs
            // eGoForRes unlocked before the PVP map selection opens, and no activity id is passed
            // to it.
            if (GetActivityInfo().info.act_type == 7)
            {
                if (!LocalUserData.GetInstance().GetMainFeatureStatus(EMainFeature.eFight4Gem))
                {
                    return;
                }
            }
         
            if (!UICommonUtil.UnlockNewFeature(EHomeFeature.eGoForRes))
            {
                return;
            }
            GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eSelectPvpMapFrame);
        }
        /// <summary>
        /// 刷新
        /// </summary>
        public void Ref()
        {
            // Returns silently, without asserting, because the root may still be loading
            // asynchronously when OnActive calls this.
            if (null == GetRoot())
            {
                return;
            }

            //活动内容
            UILabel lable = GetRoot().transform.FindChild(ContentLabelPath).GetComponent(typeof(UILabel)) as UILabel;
            lable.text = MLangMgr.Inst().GetText(GetActivityInfo().info.des);

            lable = GetRoot().GetComponent(typeof(UILabel)) as UILabel;

            //活动图片
            UITextureWrap pic = GetRoot().transform.FindChild("right/Pic1").GetComponent(typeof(UITextureWrap)) as UITextureWrap;
            bool enable = LocalUserData.GetInstance().GameActInstance.IsOpenActivity(GetActivityInfo());
            //运行期 切换shader
            if (enable)
            {
                pic.TexShader = Shader.Find("Unlit/Texture");
            }
            else
            {
                pic.TexShader = Shader.Find("Custom/ImageEffect");
            }
            pic.isAsyncLoad = false;
            pic.textureFileName = picFileRootPath + GetActivityInfo().info.pic1 + ".png";

            // The count and time rows are always hidden in this layout, whatever the activity data
            // says.
            GetRoot().transform.FindChild("lable/time1").gameObject.SetActive(false);
            GetRoot().transform.FindChild("lable/title_limit").gameObject.SetActive(false);

            lable = GetRoot().transform.FindChild(openLimitLabelPath).GetComponent(typeof(UILabel)) as UILabel;
            lable.gameObject.SetActive(false);
            // The ok button caption is replaced with text 101221 on every refresh.
            GetRoot().transform.FindChild("okBtn/text").GetComponent<UILabel>().text = MLangMgr.Inst().GetText(101221);
            UtilForFrame.EnabelBtn(GetRoot().transform.FindChild("okBtn").gameObject, enable);

            // If title_time is missing the method returns early, so ShowAwardItem is also skipped
            // for that refresh.
            Transform titleTime = GetRoot().transform.FindChild("lable/title_time");
            if (null == titleTime)
            {
                Logger.LogWarning(" ActivityInfo lable/title_time not found!");
                return;
            }
            if (enable)
            {
                titleTime.gameObject.SetActive(false);
            }
            else
            {
                // A closed activity shows the unlock hint for the home feature that its act_type
                // maps to.
                string helpLable = UICommonUtil.GetUnlockNewFeature(UICommonUtil.GetFeatureByActivityType((EActivityType)GetActivityInfo().info.act_type));
                titleTime.GetComponent<UILabel>().text = helpLable;
            }

            ShowAwardItem();
        }

        // 多个奖励物品
        private string giftRoot = "Gift/root{0}";
        /// <summary>
        /// 显示奖励
        /// </summary>
        private void ShowAwardItem() {
            // Gathers rewards the same way as ActivityBattleFrame, but does not toggle the reward
            // title and draws each icon through item-category callbacks.
            int maxAward = 4;
            GameObject _iconRoot = null;
            ActivityInfo data = GetActivityInfo();
            if (data == null) {
                return;
            }
            List<int> infoAward = new List<int>();
            int infoValue = -1;
            for (int i = 0; i < maxAward; i++) {

                infoValue = (int)Formula_cs.GetSpeColValue(data.info, "reward" + (i + 1));
                if (0 > infoValue) {
                    continue;
                }
                if (infoAward.Contains(infoValue))
                {
                    continue;
                }
                infoAward.Add(infoValue);
                if (maxAward <= infoAward.Count) {
                    break;
                }
            }
            if (0 >= infoAward.Count) {
                return;
            }
            maxAward = Mathf.Min(maxAward, infoAward.Count);
            for (int i = 1; i <= maxAward; ++i) {
                _iconRoot = GetRoot().transform.FindChild(string.Format(giftRoot, i)).gameObject;
                //建立Icon
                Formula_cs.GetItemDataByID(infoAward[i - 1], (obj) => {
                    var itemData = (obj as all_cards_info.all_cards_info_data);
                    // card_type 1 draws a hero card, 2 a soul card and 3 a soldier card; any other
                    // card type draws nothing.
                    switch (itemData.card_type)
                    {  
                        case 1:
                            GameObject hero = UICommonUtil.MakeHeroCard(itemData, _iconRoot);
                            hero.transform.FindChild("Label").gameObject.SetActive(false);
                            break;
                        case 2:
                            GameObject soul = UICommonUtil.MakeSoulCard(itemData, 0, _iconRoot);
                            soul.transform.FindChild("Label").gameObject.SetActive(false);
                            break;
                        case 3:
                            GameObject px = UICommonUtil.MakeSoldierCard(itemData, 0, _iconRoot, false, true);
                            px.transform.FindChild("Label").gameObject.SetActive(false);
                            break;
                    }
                }, (obj) => {
                    // Equipment is wrapped in a network itemInfo typed eEquip before it is drawn.
                    ZensaRix.NetWork.itemInfo item = new ZensaRix.NetWork.itemInfo();
                    item.item_id = infoAward[i - 1];
                    item.type = (int)ENetItemType.eEquip;
                    GameObject equip = UICommonUtil.MakeEquipCardSquare(item, _iconRoot);
                    equip.transform.FindChild("Label").gameObject.SetActive(false);
                }, (obj) => {
                    GameObject rune = UICommonUtil.MakeRuneSquareCard(infoAward[i-1], 0, _iconRoot);
                    rune.transform.FindChild("Label").gameObject.SetActive(false);
                }, (obj) => {
                    // Fragments are also typed eEquip, with the square fragment maker deciding how
                    // they look.
                    ZensaRix.NetWork.itemInfo item = new ZensaRix.NetWork.itemInfo();
                    item.item_id = infoAward[i - 1];
                    item.type = (int)ENetItemType.eEquip;
                    GameObject equipFrag = UICommonUtil.MakeEquipFragSquare(item, _iconRoot);
                    equipFrag.transform.FindChild("Label").gameObject.SetActive(false);
                }, null, (obj) => {
                    // Gift ids fall back to DrawGiftByType, the same way ActivityBattleFrame draws
                    // all its rewards.
                    EIDType idType = Formula_cs.GetIdType(infoAward[i - 1]);
                    UICommonUtil.DrawGiftByType(idType, infoAward[i - 1], 0, _iconRoot);
                }, null, null);
            }
        }

        #endregion
		
		public override void OnLoadAsset()
		{
			base.OnLoadAsset();
			
			// Loads asynchronously. The callback is named by the string "OnLoadFinished" on this
			// instance, so that name must stay in step with the method below.
			IResFact.Inst().LoadAssetAsync(prefabPath, this, "OnLoadFinished", true);
		}

        /// <summary>
        /// 资源加载完成
        /// </summary>
        protected void OnLoadFinished(string name, AssetRef asset)
        {
            // Builds the root that Ref depends on; until this runs, Ref returns without drawing
            // anything.
            GameObject go = InstantiateFrame(asset.Asset);
            SetRoot(go);
        }
    }
    /// <summary>
    /// 活动塔防 界面
    /// </summary>
    public class ActDottContentFrame : ActivityBattleFrame
    {

        public ActDottContentFrame(int id) : base(id) { 
        
        }

        /// <summary>
        /// 前往 实现方法
        /// </summary>
        protected override void ForwardActFrame()
        {
            // Sets ActivityId on DottFrame before forwarding, the same way the base forwards to
            // the time-limit frame.
            DottFrame staFrame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eDottFrame) as DottFrame;
            staFrame.ActivityId = activityId;
            GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eDottFrame);
        }
        public override void Join(GameObject btnGo, UnityEngine.Object obj, string command)
        {

            // Type 6 additionally requires the eTower main feature, and every type needs
            // eDefendTower unlocked. The base level and count checks do not run here.
            if (GetActivityInfo().info.act_type == 6)
            {
                if (!LocalUserData.GetInstance().GetMainFeatureStatus(EMainFeature.eTower))
                {
                    return;
                }
            }

            if (!UICommonUtil.UnlockNewFeature(EHomeFeature.eDefendTower))
            {
                return;
            }
            if (!LocalUserData.GetInstance().GameActInstance.EnableOpenDott())
            {
                // When Dott cannot open, text 70158 is shown with the current Dott stage id
                // appended after a space.
                MessageBox.Show(MLangMgr.Inst().GetText(70158) + " " + LocalUserData.GetInstance().GameActInstance.GetCurDottStageId().ToString(), EMsgBoxType.eTips);
                return;
            }
            ForwardActFrame();
        }
        protected override void FreshContent()
        {
            // The base fills the shared layout first, using the overridden GetLimitTimes below;
            // the title_time hint is then layered on top of it.
            base.FreshContent();
            if (null == GetRoot())
            {
                return;
            }
            Transform titleTime = GetRoot().transform.FindChild("lable/title_time");
            if (null == titleTime)
            {
                Logger.LogWarning(" ActivityInfo lable/title_time not found!");
                return;
            }
            // Passes false here, unlike the single-argument call in Join. When the feature is
            // locked, the unlock hint replaces the title_time text.
            if (UICommonUtil.UnlockNewFeature(EHomeFeature.eDefendTower, false))
            {
                titleTime.gameObject.SetActive(false);
            }
            else
            {
                string helpLable = UICommonUtil.GetUnlockNewFeature(EHomeFeature.eDefendTower);
                titleTime.GetComponent<UILabel>().text = helpLable;
            }
        }
        /// <summary>
        /// 获取活动中关卡剩余可挑战次数
        /// </summary>
        /// <returns></returns>
        protected override void GetLimitTimes(out int limit, out int left, out int open_time)
        {
            limit = 0;
            left = 0;
            // Counts come from the Dott data rather than the stage limits.
            LocalUserData.GetInstance().GameActInstance.GetDottLimitTimes(out limit, out left);
            // An open_time of 0 makes the base hide the open-time label for every type except 3.
            open_time = 0;
        }
        


    }
    /// <summary>
    /// A data record built on FrameRecData that pairs stage activity data with an activity id,
    /// which defaults to -1.
    /// </summary>
    public class ActStageInfoData : Welvavex.Logic.Frame.FrameRecData
    {
        /// <summary>
        /// 关卡活动数据
        /// </summary>
        public StageActivityInfo stageListData;
        public int ActivityId = -1;
    }
}
