/*
 * Shows the world boss entry screen: a countdown to the boss's daily start time, the boss hero
 * model, the base reward icons and, while the add-reward event is open, extra reward icons with a
 * bubble. OnLoadAsset builds the root from the prefab. OnActive subscribes the close, report and
 * join handlers, runs InitFrame and caches the frame for recovery. OnDeactive removes the
 * handlers, stops the one-second timer, unloads the hero bundle and destroys the model.
 * ShowAwardItem sets giftCount, which AddActivityReward and ShowActivity then use as the offset
 * into the numbered Gift/root slots, so the reward steps in InitFrame must keep their order.
 */
using ZensaRix.Db;
using static ZensaRix.Db.all_cards_info;
using static ZensaRix.Db.role_info;
using static ZensaRix.Db.stage_activity_info;
using ZensaRix.Event;
using ZensaRix.MLan;
using ZensaRix.NetWork;
using ZensaRix.Res;
using ZensaRix.UI;
using ZensaRix.Util;
using Welvavex.Logic.Frame;
using Welvavex.Logic.UData;
using Welvavex.Logic.UData.GActData;
using SimpleJson;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Welvavex.Logic.UI.Frame
{
    public class WorldBossEntryFrame : GUIFrameDefaultImpl
    {
        /// <summary>
        /// Shared activity data from LocalUserData. It is read for the boss hero, rewards and week,
        /// and Join and Report write server replies into it.
        /// </summary>
        private GameActData mData;
        /// <summary>
        /// Prefab asset reference. The AddRef in OnLoadFinished is balanced by the Release in
        /// OnRelease.
        /// </summary>
        private AssetRef frameAsset;
        private ZensaRix.Time.ITimer timer;
        /// <summary>
        /// Boss start and close times as seconds since midnight, parsed in SetActivityCountDown;
        /// for example "20/30" gives 20*3600 + 30*60 = 73800.
        /// </summary>
        private int bossStartTime;
        private int bossCloseTime;
        /// <summary>
        /// Seconds left until the next boss start. TimeCB counts it down, and it is negative once
        /// today's start has passed.
        /// </summary>
        private float differenceTime;
        private GameObject hero;
        /// <summary>
        /// Bundle of the current hero model. ShowHero unloads it before loading another, and
        /// OnDeactive unloads it as well.
        /// </summary>
        private string bundleName;
        /// <summary>
        /// Number of distinct base rewards shown in root1..root{giftCount}, set by ShowAwardItem.
        /// </summary>
        private int giftCount;
        /// <summary>
        /// Number of extra event rewards. It stays 0 unless AddActivityReward ran.
        /// </summary>
        private int activityRewardCount;
        private FrameRecData recoverData = new FrameRecData();
        private string prefabPath = "UI/Prefab/Layer_Background/WorldbossEntryFrame.prefab";
        private readonly string activityPath = "Gift/activity";
        /// <summary>
        /// Stays -1 until SetActivityCountDown creates the timer.
        /// </summary>
        private int timerID = -1;
        /// <summary>
        /// Format for the numbered reward slot nodes, which start at root1.
        /// </summary>
        private string giftRoot = "Gift/root{0}";
        private string titleExplainPath = "lable/Arena_explain";
        public WorldBossEntryFrame(int id):base(id)
        {

        }
        override public bool IsNeedShowBg()
        {
            return true;
        }
        override public void OnActive()
        {
            base.OnActive();
            // These handlers are global, so FormBack runs for any eFrame_Close event raised while
            // this frame is active. Each += must be matched by the -= in OnDeactive, or a closed
            // frame would keep receiving events.
            GUIEventMgr.funcs[(int)GUIFrameEventID.eFrame_Close] += FormBack;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eWorldBossReport] += Report;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eJoinActivity] += Join;
            // InitFrame looks up child nodes of GetRoot(), so the root from OnLoadFinished must
            // exist by now.
            InitFrame();
            // Registers recoverData under this frame's ID; FormBack removes the entry again.
            Welvavex.Logic.Frame.FrameRecover.Inst().CacheFrame(ZensaRix.UI.GUIFrameID.eWorldBossEntryFrame, this.recoverData);
        }
        override public void OnDeactive()
        {
            base.OnDeactive();
            GUIEventMgr.funcs[(int)GUIFrameEventID.eFrame_Close] -= FormBack;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eWorldBossReport] -= Report;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eJoinActivity] -= Join;
            // timer is still null if InitFrame never reached SetActivityCountDown.
            if (timer != null)
            {
                timer.Stop(timerID);
            }

            // Unloads the hero bundle before ClearHero destroys the model built from it.
            DownloadManager.Instance.UnloadBundle(bundleName);
            ClearHero();
        }

        override public void OnLoadAsset()
        {
            base.OnLoadAsset();
            // The asset loads synchronously, so OnLoadFinished has set the root before this
            // returns. OnLoadFinished does not use the empty name.
            OnLoadFinished(string.Empty, IResFact.Inst().LoadAssetImmediately(prefabPath, true));
        }

        private void OnLoadFinished(string name, AssetRef asset)
        {
            frameAsset = asset;
            // Keeps the prefab asset referenced while the frame instance exists; OnRelease drops
            // this reference.
            frameAsset.AddRef();
            GameObject frameInstance = InstantiateFrame(asset.Asset);
            SetRoot(frameInstance);
        }
         
        public  override void OnRelease()
        {
            if (frameAsset != null)
            {
                frameAsset.Release();
                frameAsset = null;
            }
            base.OnRelease();
        }
        private void InitFrame()
        {
            mData = LocalUserData.GetInstance().GameActInstance;
            ActivityInfo info = mData.ActivityDataDic[8];
            SetActivityCountDown(info.info.time_start, info.info.time_close);
            // Runs before ShowHero and ShowAwardItem, which read HeroId and WorldBossData from
            // mData.
            mData.ChangeBossData();
            // A des_title of 0 means no title, giving an empty label instead of a text lookup.
            GetRoot().transform.FindChild(titleExplainPath).GetComponent<UILabel>().text = info.info.des_title == 0 ? string.Empty : MLangMgr.Inst().GetText(info.info.des_title);
            ShowHero();
            // Must come before RefreshUIByActivity because it sets giftCount, the slot offset used
            // for event rewards and for the bubble position.
            ShowAwardItem();
            RefreshUIByActivity();
        }
        private void RefreshUIByActivity()
        {
            // The double-drop marker is visible only while that event is open.
            GetRoot().transform.Find("Gift/Double").gameObject.SetActive(Formula_cs.DoubleOpening((int)TabType.WorldBossDoubleDrop));
            if (Formula_cs.DoubleOpening((int)TabType.WorldBossAddReward))
            {
                this.AddActivityReward();
            }
            else
            {
                // With the add-reward event closed, activityRewardCount is 0, so the hidden bubble
                // is still moved to root{giftCount}.
                ShowActivity(false);
            }
        }
        /// <summary>
        /// Shows or hides the event bubble and moves it onto a reward slot. If the bubble node is
        /// missing, it logs a warning and changes nothing.
        /// </summary>
        private void ShowActivity(bool isShow)
        {
            Transform activity = GetRoot().transform.FindChild(activityPath);
            if (activity == null)
            {
                Logger.LogWarning("error : ActivityBubble can't find");
                return;
            }
            activity.gameObject.SetActive(isShow);
            // Moves the bubble to the slot at index activityRewardCount + giftCount. With
            // giftCount 3 and 2 activity rewards, that is root5, the last slot AddActivityReward
            // filled.
            activity.localPosition = GetRoot().transform.FindChild(string.Format(giftRoot, activityRewardCount + giftCount)).localPosition;
        }
        private void AddActivityReward()
        {
            // Takes the rewards of the first entry in dones only, so dones must hold at least one
            // entry.
            WelfAcvitityData welfAcvitityData = WelfareAwardData.Inst().dataDic[(int)TabType.WorldBossAddReward];
            List<activityDone> dones = welfAcvitityData.activityData.dones;
            List<cellMap> rewards = dones[0].rewards;
            // Recorded before the loop so that ShowActivity can place the bubble after the last
            // event slot.
            activityRewardCount = rewards.Count;
            for (int i = 0; i < rewards.Count; i++)
            {
                // Activity rewards take slots root{giftCount + 1} onward, after the base reward slots
                // that ShowAwardItem set up.
                GameObject iconRootGo = GetRoot().transform.FindChild(string.Format(giftRoot, i + giftCount + 1)).gameObject;

                // GetItemDataByID is given one handler per reward kind, and each handler builds an
                // icon under the slot and hides its Label child. The handlers are in this order:
                // card (hero, soul or soldier by card_type), equipment, rune, equipment fragment,
                // item, material, drawings, then a last one that draws by GetIdType. A card_type
                // other than 1 to 3 builds no icon.
                Formula_cs.GetItemDataByID(rewards[i].id, (obj) =>
                {
                    all_cards_info_data data = (all_cards_info_data)obj;
                    switch (data.card_type)
                    {
                        case 1:
                            GameObject _hero_card = UICommonUtil.MakeHeroCard(data, iconRootGo);
                            _hero_card.transform.FindChild("Label").gameObject.SetActive(false);
                            break;
                        case 2:
                            GameObject _soul_card = UICommonUtil.MakeSoulCard(data, 0, iconRootGo, true);
                            _soul_card.transform.FindChild("Label").gameObject.SetActive(false);
                            break;
                        case 3:
                            GameObject _troop_card = UICommonUtil.MakeSoldierCard(data, 0, iconRootGo, false, true);
                            _troop_card.transform.FindChild("Label").gameObject.SetActive(false);
                            break;
                    }
                }, (obj) =>
                {
                    itemInfo info = new itemInfo();
                    info.item_id = rewards[i].id;
                    info.type = (int)EIDType.eIDTypeEquipment;
                    GameObject equip = UICommonUtil.MakeEquipCardSquare(info, iconRootGo);
                    equip.transform.FindChild("Label").gameObject.SetActive(false);
                }, (obj) =>
                {
                    GameObject rune = UICommonUtil.MakeRuneSquareCard(rewards[i].id,0, iconRootGo, true);
                    rune.transform.FindChild("Label").gameObject.SetActive(false);
                }, (obj) =>
                {
                    itemInfo info = new itemInfo();
                    info.item_id = rewards[i].id;
                    info.type = (int)EIDType.eIDTypeEquipFrag;
                    GameObject frag = UICommonUtil.MakeEquipFragSquare(info, iconRootGo);
                    frag.transform.FindChild("Label").gameObject.SetActive(false);
                }, (obj) =>
                {
                    itemInfo info = new itemInfo();
                    info.item_id = rewards[i].id;
                    info.type = (int)EIDType.eIDTypeItem;
                    GameObject item = UICommonUtil.MakeItemSquare(info, iconRootGo);
                    item.transform.FindChild("Label").gameObject.SetActive(false);
                }, (obj) =>
                {
                    itemInfo info = new itemInfo();
                    info.item_id = rewards[i].id;
                    info.type = (int)EIDType.eMaterial;
                    GameObject item = UICommonUtil.MakeMaterialSquare(info, iconRootGo);
                    item.transform.FindChild("Label").gameObject.SetActive(false);
                }, (obj) =>
                {
                    itemInfo info = new itemInfo();
                    info.item_id = rewards[i].id;
                    info.type = (int)EIDType.eDrawings;
                    // Drawings reuse the material square builder, tagged with type eDrawings.
                    GameObject item = UICommonUtil.MakeMaterialSquare(info, iconRootGo);
                    item.transform.FindChild("Label").gameObject.SetActive(false);
                }, (obj) =>
                {
                    EIDType idType = Formula_cs.GetIdType(rewards[i].id);
                    UICommonUtil.DrawGiftByType(idType, rewards[i].id, 0, iconRootGo);
                });
            }
            // Called after every slot is requested, with activityRewardCount already set, so the
            // bubble lands on root{giftCount + activityRewardCount}.
            ShowActivity(true);
        }
        /// <summary>
        /// Parses "H/M" strings into seconds since midnight and subtracts the server time of day.
        /// For example, a start of "20/00" is 72000, and at 19:00:00 (68400) differenceTime is
        /// 3600. Only the first two '/' parts are read. Fewer parts or non-numeric text throws.
        /// </summary>
        private void SetActivityCountDown(string startTime, string closeTime)
        {
            string[] temp = startTime.Split('/');//获取头部的HHMM
            int hour = Convert.ToInt32(temp[0]);
            int minute = Convert.ToInt32(temp[1]);
            bossStartTime = hour * 3600 + minute * 60;

            string[] tempClose = closeTime.Split('/');
            int hourCe = Convert.ToInt32(tempClose[0]);
            int minuteCe = Convert.ToInt32(tempClose[1]);
            bossCloseTime = hourCe * 3600 + minuteCe * 60;

            // Only the time of day of the server time is used; the date is ignored.
            DateTime time = Formula_cs.GetLongToDateTime(LocalUserData.GetInstance().realToServerTime);

            int nowTimeSen = time.Hour * 3600 + time.Minute * 60 + time.Second;

            differenceTime = bossStartTime - nowTimeSen;
            // Calling TimeCB immediately sets the labels before the first tick, which comes a
            // second later.
            TimeCB();
            timer = ZensaRix.Time.TimerFactory.GetInstance();
            // Calls TimeCB every 1000 ms. The id goes into timerID so that OnDeactive can stop
            // this timer.
            timer.Create(1000, TimeCB, out timerID, true, false, false);
            timer.Start(timerID);
        }
        private void TimeCB()
        {
            // A negative value means today's start has passed. bossStartTime - bossCloseTime is
            // minus the open span, so with start 72000 and close 73800 the boss is running while
            // differenceTime is between -1800 and 0.
            if (differenceTime < 0)
            {
                if (differenceTime >= bossStartTime - bossCloseTime)
                {
                    GetRoot().transform.FindChild("CountDownTime/StartingLabel").gameObject.SetActive(true);
                    GetRoot().transform.FindChild("CountDownTime/NextStart").gameObject.SetActive(false);
                    GetRoot().transform.FindChild("CountDownTime/Time").gameObject.SetActive(false);
                    // Returning leaves differenceTime unchanged, so every later tick shows the
                    // starting label again until the frame closes.
                    return;
                }
                else
                {
                    // Past closing: at 21:00 with the times above, differenceTime is -3600, and
                    // adding ConstValue.SECONDS_PER_DAY targets tomorrow's start. The Time label
                    // text is set only on the next tick, by the else branch.
                    differenceTime = differenceTime + ConstValue.SECONDS_PER_DAY;
                    GetRoot().transform.FindChild("CountDownTime/NextStart").gameObject.SetActive(true);
                    GetRoot().transform.FindChild("CountDownTime/StartingLabel").gameObject.SetActive(false);
                    GetRoot().transform.FindChild("CountDownTime/Time").gameObject.SetActive(true);
                }
            }
            else
            {
                // Subtracts the timer's last callback delta, scaled by 0.001 from milliseconds to
                // seconds, instead of a fixed 1, so late ticks do not make the countdown drift.
                differenceTime -= ZensaRix.Time.TimerFactory.GetInstance().GetLastCBDeltaTime() * 0.001f;

                // Adding 0.5 before the int cast rounds a positive value to the nearest second;
                // for example, 12.6 shows 13.
                GetRoot().transform.FindChild("CountDownTime/Time").GetComponent<UILabel>().text = UICommonUtil.Time2String((int)(differenceTime + 0.5f));
            }
        }

        public void Join(GameObject btnGo, UnityEngine.Object obj, string command)
        {
            // No request is sent while the world boss feature is still locked.
            if (!UICommonUtil.UnlockNewFeature(EHomeFeature.eWorldBoss, true))
            {
                return;
            }
            CTSjoinBossFight join = new CTSjoinBossFight();
            // On an error code, the reply is dispatched as a nethint event and no frame opens. On
            // OK, the boss HP, damage rank, relive time and NPC forms are stored in
            // GameActInstance before the boss frame is forwarded.
            SocketClient.ShareInstance().SendMsg(join, (data2) =>
            {
                STCjoinBossFight msg = new STCjoinBossFight();
                ErrorCode ret = msg.Parse(data2);
                if (ret != ErrorCode.OK)
                {
                    EventSystem.Instance().DispatchEvent("nethint", ret);
                    return;
                }
                LocalUserData.GetInstance().GameActInstance.BossHpMax = msg.Boss_total_hp;
                LocalUserData.GetInstance().GameActInstance.BossHp = msg.Boss_hp;
                LocalUserData.GetInstance().GameActInstance.DamageRank = msg.DamageRank;
                LocalUserData.GetInstance().GameActInstance.ReliveTime = msg.ReliveTime;
                LocalUserData.GetInstance().GameActInstance.NpcForms = msg.NpcForms;

                GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eWorldBossFrame, true, null);
            }
            );

        }
        public void Report(GameObject btnGo, UnityEngine.Object obj, string command)
        {
            CTSlastBossFightLog bossFightLog = new CTSlastBossFightLog();
            // Asks for the fight log of the week held in mData.WeekDay.
            bossFightLog.Week = mData.WeekDay;
            SocketClient.ShareInstance().SendMsg(bossFightLog, (data2) =>
            {
                STClastBossFightLog msg = new STClastBossFightLog();
                ErrorCode ret = msg.Parse(data2);
                // Only an OK reply replaces WorldBossReportData. The rank-calculating error shows
                // a hint and opens nothing. Any other error still opens the report frame with the
                // previously stored report.
                if (ret == ErrorCode.OK)
                {
                    mData.WorldBossReportData = msg;
                }
                else if (ret == ErrorCode.WORLD_BOSS_CALCULATING_RANK)
                {
                    EventSystem.Instance().DispatchEvent("nethint", ret);
                    return;
                }
                GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eWorldBossReportFrame, false, null);

            }
            );
        }

        public void FormBack(GameObject go, UnityEngine.Object obj, string command)
        {
            // Removes the recovery entry cached in OnActive before going back a frame.
            Welvavex.Logic.Frame.FrameRecover.Inst().RemoveCaChe(ZensaRix.UI.GUIFrameID.eWorldBossEntryFrame);
            GUIFrameMgrFactory.GetInstance().BackFrame();
        }

        private void ShowHero()
        {
            // Clears any earlier bundle and model so that each call starts from an empty anchor.
            DownloadManager.Instance.UnloadBundle(bundleName);
            ClearHero();
            role_info_data hero_info = Formula_cs.GetRoleInfo(mData.HeroId);
            if (hero_info != null)
            {
                bundleName = hero_info.avatar_name;
                // A non-3D avatar name is mapped to a 3D bundle from the part after the first
                // underscore; for example, "X_12_Y" gives "CH_12_3D". A name with no underscore
                // throws here.
                if (!hero_info.avatar_name.EndsWith("_3D"))
                {
                    var tempStr = bundleName.Split('_');
                    bundleName = "CH_" + tempStr[1] + "_3D";
                }
                // Both the table's avatar_name and the possibly rewritten bundleName are passed to
                // the loader.
                DownloadManager.Instance.LoadBundle(hero_info.avatar_name, bundleName, (str, obj) =>
                {
                    //如果界面还存在
                    if (GetRoot() == null)
                    {
                        return;
                    }
                    // Without the model anchor node in the prefab, the callback builds nothing.
                    if (GetRoot().transform.FindChild("boss/heroShow/mode") == null)
                    {
                        return;
                    }
                    GameObject LMode = GetRoot().transform.FindChild("boss/heroShow/mode").gameObject;
                    Quaternion rot = Quaternion.identity;
                    rot.eulerAngles = new Vector3(0, 135, 0);
                    LMode.transform.localRotation = rot;
                    // Destroys any model that an earlier load already placed, so the anchor holds
                    // a single model.
                    ClearHero();

                    hero = LGameObject.Instantiate(obj as UnityEngine.Object) as GameObject;
                    var agent = hero.GetComponent<NavMeshAgent>();
                    if (agent != null)
                    {
                        UnityEngine.GameObject.Destroy(agent);
                    }
                    UnityEngine.GameObject.Destroy(hero.GetComponent<NavMeshAgent>());
                    // The model is reset to the anchor's local origin at 0.8 scale, so the
                    // anchor's 135 degree yaw set above decides which way it faces.
                    hero.transform.parent = LMode.transform;
                    hero.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                    hero.transform.localPosition = Vector3.zero;
                    hero.transform.localRotation = Quaternion.identity;
                    hero.AddComponent("RoleCasualAnimationMonoHandler");

                    hero.SetRedererQAndLayer(GetLayerIndex());

                    hero.SetActive(true);
                });


            }
        }
        private void ClearHero()
        {
            if (hero != null)
            {
                GameObject.Destroy(hero);
                hero = null;
                // UnloadUnusedAssets runs only when a model was actually destroyed.
                Resources.UnloadUnusedAssets();
            }
        }




        private void ShowAwardItem()
        {
            GameObject iconRootGo;

            // At most 6 base rewards, read from the columns reward_item1 to reward_item6.
            int count = 6;

            stage_activity_info_data data = mData.WorldBossData;
            if (data == null)
            {
                // With no data, giftCount keeps its previous value and no slot is filled.
                Logger.Assert(false, " No data for StageActivityInfo! ");
                return;
            }
            //先把结果存起来
            List<int> infoAward = new List<int>();
            int cardID = -1;
            for (int i = 0; i < count; i++)
            {
                // Negative IDs are skipped, and a repeated ID is kept once, while 0 counts as an
                // ID. For example, the columns 101, -1, 101, 205, -1, -1 give infoAward [101, 205]
                // and giftCount 2.
                cardID = (int)Formula_cs.GetSpeColValue(data, "reward_item" + (i + 1));
                if (0 > cardID)
                {
                    continue;
                }
                if (infoAward.Contains(cardID)) continue;

                infoAward.Add(cardID);
                if (count <= infoAward.Count) break;

            }
            count = Mathf.Min(count, infoAward.Count);
            // giftCount counts only the slots filled here, and later steps use it as the
            // event-reward offset.
            giftCount = count;
            for (int i = 1; i <= count; i++)
            {
                // Slots are 1-based, running root1..root{count}, so infoAward is read at i - 1.
                iconRootGo = GetRoot().transform.FindChild(string.Format(giftRoot, i)).gameObject;
                // Uses the same handler order as AddActivityReward, fed from infoAward[i - 1].
                Formula_cs.GetItemDataByID(infoAward[i - 1], (obj) =>
                {
                    all_cards_info_data data2 = (all_cards_info_data)obj;
                    switch (data2.card_type)
                    {
                        case 1:
                            GameObject _card = UICommonUtil.MakeHeroCard(data2, iconRootGo);
                            _card.transform.FindChild("Label").gameObject.SetActive(false);
                            break;
                        case 2:
                            GameObject soulCard = UICommonUtil.MakeSoulCard(data2, 0, iconRootGo, true);
                            soulCard.transform.FindChild("Label").gameObject.SetActive(false);
                            break;

                        case 3:
                            GameObject soldierCard = UICommonUtil.MakeSoldierCard(data2, 0, iconRootGo, false, true);
                            soldierCard.transform.FindChild("Label").gameObject.SetActive(false);
                            break;
                    }
                }, (obj) =>
                {
                    itemInfo info = new itemInfo();
                    info.item_id = infoAward[i - 1];
                    info.type = (int)EIDType.eIDTypeEquipment;
                    GameObject equip = UICommonUtil.MakeEquipCardSquare(info, iconRootGo);
                    equip.transform.FindChild("Label").gameObject.SetActive(false);
                }, (obj) =>
                {
                    GameObject rune = UICommonUtil.MakeRuneSquareCard(infoAward[i - 1],0, iconRootGo, true);
                    rune.transform.FindChild("Label").gameObject.SetActive(false);
                }, (obj) =>
                {
                    itemInfo info = new itemInfo();
                    info.item_id = infoAward[i - 1];
                    info.type = (int)EIDType.eIDTypeEquipFrag;
                    GameObject frag = UICommonUtil.MakeEquipFragSquare(info, iconRootGo);
                    frag.transform.FindChild("Label").gameObject.SetActive(false);
                }, (obj) =>
                {
                    itemInfo info = new itemInfo();
                    info.item_id = infoAward[i - 1];
                    info.type = (int)EIDType.eIDTypeItem;
                    GameObject item = UICommonUtil.MakeItemSquare(info, iconRootGo);
                    item.transform.FindChild("Label").gameObject.SetActive(false);
                }, (obj) =>
                {
                    itemInfo info = new itemInfo();
                    info.item_id = infoAward[i - 1];
                    info.type = (int)EIDType.eMaterial;
                    GameObject item = UICommonUtil.MakeMaterialSquare(info, iconRootGo);
                    item.transform.FindChild("Label").gameObject.SetActive(false);
                },(obj) =>
                {
                    itemInfo info = new itemInfo();
                    info.item_id = infoAward[i - 1];
                    info.type = (int)EIDType.eDrawings;
                    GameObject item = UICommonUtil.MakeMaterialSquare(info, iconRootGo);
                    item.transform.FindChild("Label").gameObject.SetActive(false);
                }, (obj) =>
                {
                    EIDType idType = Formula_cs.GetIdType(infoAward[i - 1]);
                    UICommonUtil.DrawGiftByType(idType, infoAward[i - 1], 0, iconRootGo);
                });
            }
        }

        public override void CloseByAndroidBackBtn()
        {
            base.CloseByAndroidBackBtn();
            // The Android back button takes the same path as the close event, so the recovery
            // entry is removed too.
            this.FormBack(null,null,string.Empty);
        }
    }
}
