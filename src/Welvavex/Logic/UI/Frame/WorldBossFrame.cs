/*
 * Drives the world boss screen: it loads its prefab, binds button events while active, and fills
 * the boss health bar, damage ranking, boss model, revive panel and event countdown from the
 * shared GameActInstance data. OnActive subscribes the handlers, runs InitFrame and caches
 * recoverData with FrameRecover; OnDeactive removes the same handlers, stops both timers, unloads
 * the model bundle and destroys the model. A single timer field serves two repeating one-second
 * callbacks: timerID drives the revive countdown and timerID2 the event countdown. Fighting goes
 * through OnFight, which either opens the formation screen or, with auto-fight on, calls GoFight
 * to start a battle on the server and fill BattleData before the battle event is raised.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ZensaRix.Event;
using ZensaRix.Util;
using ZensaRix.Time;
using ZensaRix.UI;
using ZensaRix.Db;
using ZensaRix.MLan;
using ZensaRix.Res;
using ZensaRix.NetWork;
using SimpleJson;
using Welvavex.Logic.UData;
using Welvavex.Logic.UData.GActData;
using Welvavex.Logic.Frame;

namespace Welvavex.Logic.UI.Frame
{
    /// <summary>
    /// Lifetime follows GUIFrameDefaultImpl: OnLoadAsset builds the root, OnActive and OnDeactive
    /// pair up event bindings, and OnRelease drops the prefab asset reference.
    /// </summary>
    public class WorldBossFrame : GUIFrameDefaultImpl
    {
        private const int FAULT_TOLERANT_TIME = 5;					  	// 开始前容错时间
        /// <summary>
        /// Handle of the repeating revive countdown inside timer; stays -1 until OnTimer creates
        /// it.
        /// </summary>
        private int timerID = -1;
        /// <summary>
        /// Handle of the repeating event countdown created in SetActivityCountDown; OnDeactive
        /// stops both handles.
        /// </summary>
        private int timerID2 = -1;

        private ITimer timer;                                   	// 计时器

        /// <summary>
        /// Both times are seconds since midnight, parsed from "hour/minute" strings in
        /// SetActivityCountDown.
        /// </summary>
        private int bossStartTime;										// boss开启时间，用于算倒计时
        private int bossCloseTime;										// boss结束时间，用于算倒计时
        /// <summary>
        /// Seconds left until bossCloseTime; TimeCB lowers it by the real time elapsed between
        /// ticks.
        /// </summary>
        private float differenceTime;									// 倒计时时间
        private role_info.role_info_data roleInfoData;
        private UIToggle checkBox;
        protected string WorldBossFramePrefabRoot = @"UI/Prefab/Layer_Background/";
        private string prefabPath = string.Empty;
		/// <summary>
		/// Copied into BattleData.ActivityID when GoFight starts a battle; callers can change it
		/// through ActivityId.
		/// </summary>
		protected int mActivityId=6;
        /// <summary>
        /// Held with one added reference from OnLoadFinished until OnRelease releases it.
        /// </summary>
        private AssetRef frameAsset;

        /// <summary>
        /// Registered with FrameRecover in OnActive and removed from its cache in FormBack.
        /// </summary>
        FrameRecData recoverData = new FrameRecData();						// 恢复界面值

        /// <summary>
        /// Reference to LocalUserData.GameActInstance, taken again in every InitFrame; the handlers
        /// read and write boss, revive and auto-fight state through it.
        /// </summary>
        GameActData mData;
       
        /// <summary>
        /// Current boss model instance, parented under boss/heroShow/mode; ClearHero destroys it.
        /// </summary>
        GameObject hero;
        /// <summary>
        /// Bundle holding the model; it is unloaded before each new load and in OnDeactive.
        /// </summary>
        string bundleName;
        public WorldBossFrame(int id) : base(id)
        {
            // The prefab path is fixed when the frame is built and loaded later in OnLoadAsset.
            prefabPath = this.WorldBossFramePrefabRoot + "WorldBossFrame.prefab";
        }

		public int ActivityId
		{
			set{mActivityId = value;}
			get{return mActivityId;}
		}
        public override void OnInitOnce()
        {
            base.OnInitOnce();
        }

        public override void OnActive()
        {
            // Each += here has a matching -= in OnDeactive with the same method; multicast
            // delegates keep duplicates, so unbalanced pairs would make a handler run more than
            // once.
            base.OnActive();
            // 返回按钮
            GUIEventMgr.funcs[(int)GUIFrameEventID.eFrame_Back] += FormBack;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eWorldBossCashInspire] += OnCashInspire;                // 元宝鼓舞
            GUIEventMgr.funcs[(int)GUIFrameEventID.eWorldBossGoldInspire] += OnGoldInspire;                // 金币鼓舞

            GUIEventMgr.funcs[(int)GUIFrameEventID.eWorldBossOnFight] += OnFight;                   //  挑战
            GUIEventMgr.funcs[(int)GUIFrameEventID.eWorldBossOnRelive] += OnRelive;                 //  复活
            GUIEventMgr.funcs[(int)GUIFrameEventID.eWorldBossAutoFight] += OnAutoFight;           // 自动挑战

            GUIEventMgr.EventWorldbossRefreshUI += RefreshBossHp;
            // InitFrame may leave the frame at once through FormBack when the player is already
            // the killer; the caching below runs in either case.
            InitFrame();

            FrameRecover.Inst().CacheFrame(GUIFrameID.eWorldBossFrame, this.recoverData);
        }

        public override void OnDeactive()
        {
            base.OnDeactive();
            // 返回按钮
            GUIEventMgr.funcs[(int)GUIFrameEventID.eFrame_Back] -= FormBack;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eWorldBossCashInspire] -= OnCashInspire;                // 元宝鼓舞
            GUIEventMgr.funcs[(int)GUIFrameEventID.eWorldBossGoldInspire] -= OnGoldInspire;                // 金币鼓舞

            GUIEventMgr.funcs[(int)GUIFrameEventID.eWorldBossOnFight] -= OnFight;                   //  挑战
            GUIEventMgr.funcs[(int)GUIFrameEventID.eWorldBossOnRelive] -= OnRelive;                 //  复活


            GUIEventMgr.funcs[(int)GUIFrameEventID.eWorldBossAutoFight] -= OnAutoFight;           // 自动挑战

            GUIEventMgr.EventWorldbossRefreshUI -= RefreshBossHp;

            // timer stays null until OnTimer or SetActivityCountDown assigns it, so both handles
            // are stopped only after one of them has run.
            if (timer != null)
            {
                timer.Stop(timerID);
                timer.Stop(timerID2);
            }
            // Dropping the bundle and the model here means the next activation loads both fresh
            // through ShowHero.
            DownloadManager.Instance.UnloadBundle(this.bundleName);
            ClearHero();
        }

        #region IGUIFrame

        /// 界面历史记录中退出界面
        public virtual void FormBack(GameObject btnGo, UnityEngine.Object obj, string command)
        {
            // The cache entry is removed before going back, so FrameRecover no longer holds this
            // frame once the player leaves it.
            FrameRecover.Inst().RemoveCaChe(GUIFrameID.eWorldBossFrame);
            GUIFrameMgrFactory.GetInstance().BackFrame();

        }

        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
            // Loads the prefab synchronously and hands it straight to OnLoadFinished with an empty
            // name, so the root exists when this returns.
            OnLoadFinished(string.Empty, IResFact.Inst().LoadAssetImmediately(prefabPath));
        }

        private void OnLoadFinished(string name, ZensaRix.Res.AssetRef asset)
        {
            this.frameAsset = asset;
            // This extra reference is balanced by Release in OnRelease.
            this.frameAsset.AddRef();
            GameObject goLoaded = this.InstantiateFrame(asset.Asset);
            this.SetRoot(goLoaded);
        }

        public override void OnRelease()
        {
            if (frameAsset != null)
            {
                frameAsset.Release();                               //  释放资源
                frameAsset = null;
            }
            base.OnRelease();
        }

        #endregion

        #region 功能

        /// <summary>
        /// 刷新Boss的血量
        /// </summary>
        private void RefreshBossHp()
        {
            // A zero maximum would make the ratio below NaN or infinity, so the method returns
            // before touching any widget.
            if (mData.BossHpMax == 0)
            {
                Logger.LogWarning("error! BossHpMax = 0");
                return;
            }

            UILabel bossHp = GetRoot().transform.FindChild("boss/Blood/num").GetComponent(typeof(UILabel)) as UILabel;
            UISlider bossBlood = GetRoot().transform.FindChild("boss/Blood").gameObject.GetComponent<UISlider>();

            // Fill ratio of the bar: 250 of 1000 hp gives 0.25.
            bossBlood.value = (float)mData.BossHp / mData.BossHpMax;

            // A dead boss shows text 101314 both in the label and in a message box whose OK button
            // leaves the frame.
            if (mData.BossHp == 0)
            {               
                bossHp.text = MLangMgr.Inst().GetText(101314);
                MessageBox.Show(MLangMgr.Inst().GetText(101314), EMsgBoxType.eOkBtn, () => { 
                    this.FormBack(null,null,string.Empty);
                }, null);
                return;
            }
            else if(0.1f > bossBlood.value)
            {
                // Below a tenth of full health, for example 50 of 1000 giving 0.05, the numbers
                // are replaced by text 100313.
                bossHp.text = MLangMgr.Inst().GetText(100313);
                return;
            }

            // Otherwise the label shows current and maximum health, for example "250/1000".
            bossHp.text = mData.BossHp.ToString() + "/" + mData.BossHpMax.ToString();
        }

        /// <summary>
        /// 初始化界面
        /// </summary>
        private void InitFrame()
        {
            // Every widget lookup below goes through the root, so setup stops when there is none.
            if (null == GetRoot())
            {
                Logger.Assert(false, " Root Go is Null! ");
                return;
            }

            // Taken again on each activation so the screen reflects the latest world boss data.
            mData = LocalUserData.GetInstance().GameActInstance;

            // GoFight sets IsKiller from the server response; a player marked as killer is sent
            // straight back.
            if (mData.IsKiller)
            {
                this.FormBack(null,null,string.Empty);
                return;
            }

            checkBox = GetRoot().transform.FindChild("auto_fight").GetComponent(typeof(UIToggle)) as UIToggle;
            // The toggle only reacts while the VIP auto-fight feature is open, and only then is
            // the saved auto-fight choice applied; otherwise the prefab's value stays.
            checkBox.enabled = VIPData.GetInstance().IsOpenFun(EHomeFeature.eWorldBossFightAuto);
            if (VIPData.GetInstance().IsOpenFun(EHomeFeature.eWorldBossFightAuto))
            {
                checkBox.value = mData.AutoFight_worldBoss;
            }
           
            RefreshBossHp();

            List<formInfo> formInfos = mData.NpcForms;
            // An empty or missing NpcForms list leaves npcForm null.
            formInfo npcForm = (null != formInfos && 0 < formInfos.Count) ? formInfos[0] : null;
            ShowHero();

            RefreshPlayerRank(mData.DamageRank);
          
            //buttom区域
            //复活区域
            if (mData.ReliveTime > LocalUserData.GetInstance().realToServerTime)
            {
                // A revive deadline later than the server time means the player is waiting: the
                // fight button is swapped for the revive panel, the remaining time is drawn once,
                // and OnTimer repeats that every second.
                IsReliving(true);
                RefreshReliveTime();
                OnTimer();
            }


            #region 倒计时

            // The start and close strings come from the entry under key 8 of ActivityDataDic.
            ActivityInfo ai = mData.ActivityDataDic[8];

            SetActivityCountDown(ai.info.time_start, ai.info.time_close);
            #endregion
        }

        /// <summary>
        /// 设置活动倒计时
        /// </summary>
        /// <param name="startTime">开始时间</param>
        /// <param name="closeTime">结束时间</param>
        private void SetActivityCountDown(string startTime, string closeTime)
        {
            // Times are "hour/minute" strings; "20/00" becomes 20*3600 = 72000 seconds.
            string[] time = startTime.Split('/');
            int startHour = Convert.ToInt32(time[0]);
            int startMin = Convert.ToInt32(time[1]);
            bossStartTime = startHour * 3600 + startMin * 60;

            string[] time2 = closeTime.Split('/');
            int closeHour = Convert.ToInt32(time2[0]);
            int closeMin = Convert.ToInt32(time2[1]);
            bossCloseTime = closeHour * 3600 + closeMin * 60;
            // The close time counts to the end of its minute and replaces the value above: "20/30"
            // gives 20*3600 + 31*60 = 73860.
            bossCloseTime = closeHour * 3600 + (closeMin + 1) * 60;


            // Current server time as seconds since midnight; 20:10:00 gives 72600.
            DateTime dt = Formula_cs.GetLongToDateTime(LocalUserData.GetInstance().realToServerTime);
            int time3 = dt.Hour * 3600 + dt.Minute * 60 + dt.Second;

            // With the numbers above, 73860 - 72600 = 1260 seconds remain; before the event the
            // value is larger, after it negative.
            differenceTime = bossCloseTime - time3;
            // Draws the countdown once right away, then a repeating one-second timer keeps it
            // updated.
            TimeCB();
            timer = TimerFactory.GetInstance();
            timer.Create(1000, TimeCB, out timerID2, true);
            timer.Start(timerID2);


        }

        private void TimeCB()
        {
            // The countdown shows only while time remains and it is no longer than the event
            // length plus FAULT_TOLERANT_TIME: for 20/00 to 20/30 the limit is 1860 + 5 = 1865
            // seconds, so at 19:00, with 5460 left, the end label shows and the timer stops.
            if (differenceTime > 0 && differenceTime < (bossCloseTime - bossStartTime) + FAULT_TOLERANT_TIME)
            {
                GetRoot().transform.FindChild("CountDownTime/endingLabel").gameObject.SetActive(true);
                GetRoot().transform.FindChild("CountDownTime/time").gameObject.SetActive(true);
                GetRoot().transform.FindChild("CountDownTime/endLabel").gameObject.SetActive(false);
                // Subtracts the real milliseconds since the last callback, converted to seconds,
                // so uneven ticks do not add up to drift; the label rounds to the nearest second.
                differenceTime -= (TimerFactory.GetInstance().GetLastCBDeltaTime() / 1000f);
                GetRoot().transform.FindChild("CountDownTime/time").GetComponent<UILabel>().text = UICommonUtil.Time2String((int)(differenceTime + 0.5f));
            }
            else
            {
                GetRoot().transform.FindChild("CountDownTime/endLabel").gameObject.SetActive(true);
                GetRoot().transform.FindChild("CountDownTime/endingLabel").gameObject.SetActive(false);
                GetRoot().transform.FindChild("CountDownTime/time").gameObject.SetActive(false);
                if (timer != null)
                {
                    // Once the timer is stopped, the end label stays until the countdown is set up
                    // again on the next activation.
                    timer.Stop(timerID2);
                }
            }
        }
        // 刷新总复活时间
        public void RefreshReliveTime()
        {
            // Seconds left until revive, measured against server time.
            int usetime = mData.ReliveTime - LocalUserData.GetInstance().realToServerTime;

            if (usetime <= 0)
            {
                // At zero the revive timer stops and the fight button returns; with auto-fight
                // enabled and checked, a new fight starts right away.
                timer.Stop(timerID);

                IsReliving(false);
                if (checkBox.enabled && checkBox.value)
                {
                    OnFight(null,null,string.Empty);
                }
            }
            else
            {
                UILabel label = GetRoot().transform.FindChild("button/revive/time").GetComponent(typeof(UILabel)) as UILabel;
                // mData.GetTime turns the remaining seconds into the revive time text.
                label.text = mData.GetTime(usetime);
            }
        }
       
        /// <summary>
        /// Switches between the fight button and the revive panel; entering the revive state shows
        /// the revive count, taking a value from Formula_cs when ReLiveNum is still 0.
        /// </summary>
        void IsReliving(bool bo)
        {
            GameObject fightGo = GetRoot().transform.FindChild("button/fight").gameObject;
            fightGo.SetActive(!bo);

            GameObject reviveGO = GetRoot().transform.FindChild("button/revive").gameObject;
            reviveGO.SetActive(bo);
            if (bo)
            {
                if (mData.ReLiveNum == 0)
                {
                    mData.ReLiveNum = Formula_cs.GetReReLiveByType();
                }
                GetRoot().transform.FindChild("button/revive/num").GetComponent<UILabel>().text = mData.ReLiveNum + "";
            }
        }

        /// <summary>
        /// Reassigns timer and creates a repeating one-second timer that calls RefreshReliveTime;
        /// its handle replaces timerID.
        /// </summary>
        public void OnTimer()
        {
            timer = TimerFactory.GetInstance();
            timer.Create(1000, RefreshReliveTime, out timerID, true);
            timer.Start(timerID);
        }

        /// <summary>
        /// Fills the slots rank/player1 to rank/player10 in list order, and the separate
        /// rank/player_11 slot with the local player's own entry wherever it sits in the list. A
        /// null entry is skipped, but an entry with null rankInfo ends the whole loop. Damage text
        /// comes from mData.GetdamagePersent against BossHpMax.
        /// </summary>
        public void RefreshPlayerRank(List<bossRank> list)
        {
            if (list == null)
            {
                return;
            }

            for (int i = 0; i < list.Count; i++)
            {
                bossRank rank = list[i];

                if (rank == null)
                {
                    continue;
                }
                int rk = rank.rank;
                var item = rank.rankInfo;
                if(item == null)
                {
                    return;
                }

                // Only the first ten list positions map to slots: the slot number follows the
                // index, while the label shows the entry's own rank value.
                if(i < 10)
                {
                    if (GetRoot() != null)
                    {
                        if ((GetRoot().transform.FindChild("rank/player" + (i + 1).ToString())) != null)
                        {
                            GameObject player = GetRoot().transform.FindChild("rank/player" + (i + 1).ToString()).gameObject;

                            UILabel rankLabel = player.transform.FindChild("rank").GetComponent(typeof(UILabel)) as UILabel;
                            if (rankLabel != null)
                            {
                               rankLabel.text = rk.ToString();
                            }

                            UILabel name = player.transform.FindChild("name").GetComponent(typeof(UILabel)) as UILabel;
                            if (name != null)
                            {
                                name.text = item.playerName;
                            }

                            UILabel damage = player.transform.FindChild("damage").GetComponent(typeof(UILabel)) as UILabel;
                            if (damage != null)
                            {
                                damage.text = mData.GetdamagePersent(item.damage, mData.BossHpMax);
                            }

                            player.SetActive(true);
                        }
                    }

                }
                // Matched by player id, so the player's row is shown here as well, even when it is
                // already among the top ten.
                if ((LocalUserData.GetInstance().playerId == item.player_id) &&
                    (GetRoot() != null) &&
                    (GetRoot().transform.FindChild("rank/" + "player_11") != null))
                {
                    GameObject player = GetRoot().transform.FindChild("rank/" + "player_11").gameObject;
                    if (player.transform.FindChild("rank") != null)
                    {
                        UILabel rankLabel = player.transform.FindChild("rank").GetComponent(typeof(UILabel)) as UILabel;
                        if (rankLabel != null)
                        {
                            rankLabel.text = rk.ToString();
                        }

                       
                    }

                    if (player.transform.FindChild("name") != null)
                    {
                        UILabel name = player.transform.FindChild("name").GetComponent(typeof(UILabel)) as UILabel;
                        if (name != null)
                        {
                            name.text = item.playerName;
                        }
                    }

                    if (player.transform.FindChild("damage") != null)
                    {
                        UILabel damage = player.transform.FindChild("damage").GetComponent(typeof(UILabel)) as UILabel;
                        if (damage != null)
                        {
                            damage.text = mData.GetdamagePersent(item.damage, mData.BossHpMax);
                        }
                    }
                   
                 
                    player.SetActive(true);
                }

             
            }
            
            
        }
        /// <summary>
        /// 显示模型
        /// </summary>
        private void ShowHero()
        {
            // Nothing is shown or cleared when the hero id has no role info.
            role_info.role_info_data data = Formula_cs.GetRoleInfo(mData.HeroId);
            if (data != null)
            {
                // The previous bundle and model are removed before loading, so repeated calls do
                // not stack models.
                DownloadManager.Instance.UnloadBundle(bundleName);
                ClearHero();
                string path = data.avatar_name;
                bundleName = data.avatar_name;
                // Names not ending in "_3D" become "CH_" + their second underscore-separated part
                // + "_3D"; "A_7_B" gives "CH_7_3D". Such a name needs at least one underscore for
                // items[1] to exist.
                if (!data.avatar_name.EndsWith("_3D"))
                {
                    var items = bundleName.Split('_');
                    bundleName = "CH_" + items[1] + "_3D";
                }
                DownloadManager.Instance.LoadBundle(data.avatar_name, bundleName,
                delegate(string str, object obj)
                {
                    // The load callback checks the root and the model mount point itself before
                    // using them.
                    if(null == GetRoot())
                    {
                        return;
                    }

                    if(null == GetRoot().transform.FindChild("boss/heroShow/mode"))
                    {
                        return;
                    }

                    GameObject showHero = GetRoot().transform.FindChild("boss/heroShow/mode").gameObject;

                    // 显示模型

                    Quaternion qu = Quaternion.identity;
                    // Turns the mount 135 degrees about Y; the model inside keeps identity
                    // rotation, so the mount alone sets its facing.
                    qu.eulerAngles = new Vector3(0, 135, 0);
                    showHero.transform.localRotation = qu;
                    // 清零再new
                    ClearHero();
                    hero = LGameObject.Instantiate(obj as UnityEngine.Object) as GameObject;
                    // Any NavMeshAgent on the display copy is removed before it is placed under
                    // the mount.
                    NavMeshAgent nma = hero.GetComponent<NavMeshAgent>();
                    if (nma != null)
                    {
                        GameObject.Destroy(nma);

                    }

                    hero.transform.parent = showHero.transform;
                    hero.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                    hero.transform.localPosition = Vector3.zero;
                    hero.transform.localRotation = Quaternion.identity;
                    // 标记需要mono操作
                    hero.AddComponent("RoleCasualAnimationMonoHandler");
                    // Applies this frame's layer index to the model so it is drawn with the frame.
                    hero.SetRedererQAndLayer(GetLayerIndex());
                    hero.SetActive(true);
                }

                );
            }
        }

        /// <summary>
        /// Unused assets are unloaded only when a model was actually destroyed.
        /// </summary>
        void ClearHero()
        {
            if (hero != null)
            {
                GameObject.Destroy(hero);
                hero = null;
                Resources.UnloadUnusedAssets();
            }
        }

        /// <summary>
        ///出战
        /// </summary>
        /// <param name="btnGo"></param>
        /// <param name="obj"></param>
        /// <param name="command"></param>
        private void OnFight(GameObject btnGo, UnityEngine.Object obj, string command)
        {
            // The formation type is set before IsFirstOpenFormation reads it; its callback then
            // either fights directly, when the auto-fight toggle is enabled and checked, or opens
            // the formation screen.
            LocalUserData.GetInstance().curFormationtype = FormationType.eWorldBoss;
            Formula_cs.IsFirstOpenFormation(LocalUserData.GetInstance().curFormationtype,
                delegate
                {
                    if (checkBox.enabled && checkBox.value)
                    {
                        GoFight();
                    }
                    else
                    {
                        GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eChangeFormArmy);
                    }
                }
           );
        }

        /// <summary>
        ///  挑战
        /// </summary>
        public void GoFight()
        {
            // Sends the fight-start request; all further work happens in the response callback.
            CTSbossFightStart cts = new CTSbossFightStart();
            SocketClient.ShareInstance().SendMsg(cts, (JsonObject data2) =>
            {
                STCbossFightStart stc = new STCbossFightStart();
                ErrorCode code = stc.Parse(data2);
                if (code != ErrorCode.OK)
                {
                    // If the boss is already dead on the server, the bar is zeroed and the frame
                    // closes after the message; if the event is not open, text 910572 is shown and
                    // the frame closes; any other error is logged and raised as "nethint".
                    if (ErrorCode.WORLD_BOSS_DIED == code)
                    {
                        UILabel bossHp = GetRoot().transform.FindChild("boss/Blood/num").GetComponent(typeof(UILabel)) as UILabel;
                        bossHp.text = MLangMgr.Inst().GetText(101314);

                        UISlider bossBlood = GetRoot().transform.FindChild("boss/Blood").gameObject.GetComponent<UISlider>();
                        bossBlood.value = 0;
                        MessageBox.Show(MLangMgr.Inst().GetText(101314), EMsgBoxType.eOkBtn, () =>
                        {
                            this.FormBack(null, null, string.Empty);
                        }, null);
                    }
                    else if (ErrorCode.WORLD_BOSS_NOT_OPEN == code)
                    {
                        MessageBox.Show(MLangMgr.Inst().GetText(910572), EMsgBoxType.eOkBtn, () =>
                       {
                           this.FormBack(null, null, string.Empty);
                       }, null);
                    }
                    else
                    {
                        Logger.LogWarning("error Code:" + code);
						EventSystem.Instance().DispatchEvent("nethint", code);
                    }
                    return;
                }

                List<RoleData> rdList = Formula_cs.GetBattleTeam();//得到助战卡

                if (rdList == null)
                {
                    Logger.LogWarning("Error:rdList is null");
                    return;
                }
                if (rdList != null)
                {
                    Logger.Assert(null != rdList, this.GetType().ToString() + " rdDic is null!!!");
                    // Keyed by page: a repeated page overwrites the earlier entry with a warning,
                    // and entries with null card data are skipped.
                    Dictionary<int, RoleData> rdDic = new Dictionary<int, RoleData>();

                    Logger.Assert(null != rdDic, "Get Cur BattleTeam RoleData FormDic is Null!");
                    for (int idx = 0, iCount = rdList.Count; idx < iCount; ++idx)
                    {
                        if (null == rdList[idx] ||
                            null == rdList[idx].cardListData)
                        {
                            continue;
                        }
                        if (rdDic.ContainsKey(rdList[idx].page))
                        {
                            Logger.LogWarning(" duplicat rd.page:" + rdList[idx].page);
                            rdDic[rdList[idx].page] = rdList[idx];
                            continue;
                        }
                        rdDic.Add(rdList[idx].page, rdList[idx]);
                    }
                    // Five or more distinct pages give a team skill, looked up through
                    // CalculateShowHand and the passive skill table; fewer set -1.
                    if (rdDic.Count >= 5)
                    {
                        int skillid = Formula_cs.GetPassiveSkillByID((int)Formula_cs.CalculateShowHand(rdDic, null)).skill_active_id;
                        BattleData.GetInstance().PlayerTeamSkillID = skillid;
                    }
                    else
                    {
                        BattleData.GetInstance().PlayerTeamSkillID = -1;
                    }
                }
                FrameRecover.Inst().StartRecover();
                // Integer quotient, guarded against a zero maximum: Boss_hp 300 of 1000 gives 0,
                // and 1000 of 1000 gives 1.
                int per = 0 == mData.BossHpMax ? 0 : stc.Boss_hp / mData.BossHpMax;
                mData.UpdateWorldBossStatus(per);

                // NPC forms go into the formation data only when the list has entries.
                if (null != mData.NpcForms &&
                    0 < mData.NpcForms.Count)
                {
                    LocalUserData.GetInstance().UpDataFormData(mData.NpcForms);
                }

                // Sets up BattleData for the world boss battle before the "battle" event is raised
                // below.
                BattleData.GetInstance().mMapString = "Battle_Scene_02";
                BattleData.GetInstance().goalType = EGoal.eAttack;
                BattleData.GetInstance().CurStageMapID = 0;
                BattleData.GetInstance().stageType = ELevelType.eWorldBoss;
                BattleData.GetInstance().newExp = 0;
                BattleData.GetInstance().newGold = 0;
                BattleData.GetInstance().ActivityID = this.mActivityId;
				// Stores whether this response marks the player as killer; InitFrame reads it on
				// the next activation and leaves.
				mData.IsKiller = (1 == stc.Killer);
                EventSystem.Instance().DispatchEvent("battle");
            }
            );
        }


        private void OnRelive(GameObject btnGo, UnityEngine.Object obj, string command)
        {
            // Without the VIP feature, the click only shows a hint naming the required VIP level,
            // and only when VIPLevelLimit finds one.
            if (!VIPData.GetInstance().IsOpenFun(EHomeFeature.eWorldBossResurgence))
            {
                string vip = string.Empty;
                if (VIPData.GetInstance().VIPLevelLimit("Boss_relive", ref vip))
                {
                    string name = MLangMgr.Inst().GetText(101358);
                    string vipStr = MLangMgr.Inst().GetTextById(101160, new string[] { vip, name });
                    MessageBox.Show(vipStr, EMsgBoxType.eTips);
                }
            }
            else
            {
                // The confirmation shows the current ReLiveNum; confirming sends the quick relive
                // request.
                string content = MLangMgr.Inst().GetTextById(910721, new string[] { MLangMgr.Inst().GetText(9002), (mData.ReLiveNum).ToString() });
                string textOpen = MLangMgr.Inst().GetTextById(910638, new string[] { (mData.ReLiveNum).ToString(), MLangMgr.Inst().GetText(9002) });
                UICommonUtil.ShowMessageBoxJP(content, textOpen,
                    () =>
                    {
                        CTSquickRelive cts = new CTSquickRelive();
                        SocketClient.ShareInstance().SendMsg(cts, (JsonObject data2) =>
                        {
                            STCquickRelive stc = new STCquickRelive();
                            ErrorCode code = stc.Parse(data2);
                            if (code != ErrorCode.OK)
                            {
                                EventSystem.Instance().DispatchEvent("nethint", stc.code);
                                return;
                            }
                            // On success the revive timer stops and the fight button returns;
                            // auto-fight then starts a fight, as in RefreshReliveTime.
                            timer.Stop(timerID);
                            IsReliving(false);
                            if (checkBox.enabled && checkBox.value)
                            {
                                OnFight(null,null,string.Empty);
                            }
                        }
                        );
                    }, true
               );
            }

       }

        /// <summary>
        /// 元宝鼓舞
        /// </summary>
        /// <param name="btnGo"></param>
        /// <param name="obj"></param>
        /// <param name="command"></param>
        private void OnCashInspire(GameObject btnGo, UnityEngine.Object obj, string command)
        {
            // Both inspire handlers only show message 70158.
            MessageBox.Show(MLangMgr.Inst().GetText(70158), EMsgBoxType.eOkBtn, null, null, string.Empty, string.Empty, false);
        }

        /// <summary>
        /// 金币鼓舞
        /// </summary>
        /// <param name="btnGo"></param>
        /// <param name="obj"></param>
        /// <param name="command"></param>
        private void OnGoldInspire(GameObject btnGo, UnityEngine.Object obj, string command)
        {
            MessageBox.Show(MLangMgr.Inst().GetText(70158), EMsgBoxType.eOkBtn, null, null, string.Empty, string.Empty, false);
        }

        /// <summary>
        /// 修改自动挑战
        /// </summary>
        /// <param name="btnGo"></param>
        /// <param name="obj"></param>
        /// <param name="command"></param>
        private void OnAutoFight(GameObject btnGo, UnityEngine.Object obj, string command)
        {
            // Without the feature the click only shows the VIP hint; otherwise the toggle state is
            // saved into mData, and InitFrame restores it on the next activation.
            if (!VIPData.GetInstance().IsOpenFun(EHomeFeature.eWorldBossFightAuto))
            {
                string vip = string.Empty;
                if (VIPData.GetInstance().VIPLevelLimit("Boss_Attack", ref vip))
                {
                    string name = MLangMgr.Inst().GetText(101357);
                    string vipStr = MLangMgr.Inst().GetTextById(101160, new string[] { vip, name });
                    MessageBox.Show(vipStr, EMsgBoxType.eTips);
                }
            }
            else
            {
                mData.AutoFight_worldBoss = checkBox.value;
            }
        }
        #endregion
    }
}
