/*
 * Keeps the logged-in player's client-side state in one lazily built singleton. Server messages
 * come in through the Net*, Updata*, Add*, Update* and Ref* methods, which copy fields into row
 * objects and index them, mostly as a list paired with a dictionary keyed by id, and often raise
 * an event so UI code can refresh. PvE stages sit in both myPveStages and a per-map container, and
 * a first clear goes through NeedGenNewPveStage into GenNewPveStage, which asks the map factory
 * for the next stage and adds it. Standalone mode fills the same containers from local data tables
 * through LoadDataForStandAlone and loadCacheByDB. Login tokens and a few settings persist in
 * PlayerPrefs, and Clear drops the instance so the next GetInstance starts empty.
 */
using System;
using System.Collections.Generic;
using ZensaRix;
using ZensaRix.Db;
using ZensaRix.Event;
using ZensaRix.MLan;
using Welvavex.Logic.CoDef;
using Welvavex.Logic.Formation;
using Welvavex.Logic.Role;
using Welvavex.Logic.Role.CoDef;
using Welvavex.Logic.Stage;
using Welvavex.Logic.UI.Frame;
using Welvavex.Game.Event.Extend;
using UnityEngine;
using Welvavex.Logic.UData.GActData;
using Logger = ZensaRix.Util.Logger;

namespace Welvavex.Logic.UData
{
    /// <summary>
    /// The constructor is private, so instances come only from GetInstance, which also runs init on
    /// the new object.
    /// </summary>
    public class LocalUserData
    {
        /// <summary>
        /// Stays null until SetEnteyInfo stores the server's entry info; the reference is held as
        /// given, not copied.
        /// </summary>
        public ZensaRix.NetWork.entryInfo currEntryInfo = null;
        public string clientIdPush = string.Empty;

        public int diamondCost { get; set; }
        /// <summary>
        /// Set by SetGameConfig; that method also reads its module list, so a config must be passed
        /// there before this field is useful.
        /// </summary>
        public ZensaRix.NetWork.gameConfig currGameConfig = null;

        public const int DayWipeId = 30;                       // 每天重置ID
        public const int USER_FORM_COUNT = 2;
        public const int ATK_FORM_ID = 1;
        public const int DEF_FORM_ID = 2;
        public const int DOTT_FORM_ID = 1;
        /// <summary>
        /// Fixed key for the player's only building in buildingDatasDic and for the single PvP
        /// building; loadCacheByDB also uses it as the standalone user's id.
        /// </summary>
        public const int PLAYER_BUILDING_ID = 1;
        private const int MAX_PVE = 50;

        /// <summary>
        /// Written only by NetUpdateIsExChangeGiftOpen and read by IsExChangeGiftOpen; it reads
        /// false until the server sends a value.
        /// </summary>
        private bool isExChangeGiftOpen = false;
        /// <summary>
        /// NetUpdata_Meta sets it to the level held before a level-up, and the unlock loop there
        /// starts at cur_level + 1.
        /// </summary>
        public int cur_level = 0;
        public EPlayerSide localPlayerSide;
        public int avoidWarYime;
        public int nextStageId;
        /// <summary>
        /// Moved by LoginStart, LoginSucceed, EntryStart, EntrySucceed and UserLogOut. It is a
        /// separate field from CurUserLogionState, which uses another enum type.
        /// </summary>
        public ELoginState eUserLoginState;
        /// <summary>
        /// ClearCurUserInfo resets this to 0, so it lasts only for the current login.
        /// </summary>
        public int stageUser;

        private LocalUserData()
        {
        }
        /// <summary>
        /// Shared by GetInstance and Clear; setting it to null is how the whole state is thrown
        /// away.
        /// </summary>
        private static LocalUserData instance = null;

        #region IOS 内购
        /// <summary>
        /// Replaced as a whole by UpdataPurchaseInfo; UpdataPurchaseDiam edits one field of it in
        /// place.
        /// </summary>
        public ZensaRix.NetWork.purchaseInfo PurChaseInfo { get; set; }
        public string PurchaseMessage = string.Empty;
        /// <summary>
        /// A null argument asserts and keeps whatever purchase info was held before, so stale data
        /// survives a bad message.
        /// </summary>
        public void UpdataPurchaseInfo(ZensaRix.NetWork.purchaseInfo info)
        {
            if (null != info)
            {
                PurChaseInfo = info;
            }
            else
            {                
                Logger.Assert(false, "Error:Server send data has error purchaseInfo is null");
            }
        }

        /// <summary>
        /// Needs UpdataPurchaseInfo to have run first; until then PurChaseInfo is null and the
        /// diamond value is dropped after an assert.
        /// </summary>
        public void UpdataPurchaseDiam(int diamond)
        {
            if (null != PurChaseInfo)
            {
                PurChaseInfo.daily_purchase = diamond;
            }
            else 
            {                
                Logger.Assert(false, "Error:Server send data has error purchaseInfo is null");
            }
        }
        #endregion IOS 内购

        /// <summary>
        /// The backing field takes PlayerPackageData.GetInstance() when this object is built.
        /// AddRoleData uses it to create an equipment package for each new card, so replacing it
        /// through the setter sends later packages to the new object.
        /// </summary>
        public PlayerPackageData mPlayerPackageData
        {
            get { return playerPackageData; }
            set
            {
                playerPackageData = value;
            }
        }
        PlayerPackageData playerPackageData = PlayerPackageData.GetInstance();


        /// <summary>
        /// Starts at eNetWork and is changed only through the property below.
        /// </summary>
        private EUserLoginState curUserLogionState = EUserLoginState.eNetWork;
        public EUserLoginState CurUserLogionState
        {
            get { return curUserLogionState; }
            set
            {
                curUserLogionState = value;
            }
        }

        /// <summary>
        /// Starts as an empty award object, so readers get a non-null value before any server data
        /// arrives, unless the setter stores null.
        /// </summary>
        private ZensaRix.NetWork.activationAward _actAward = new ZensaRix.NetWork.activationAward();
        public ZensaRix.NetWork.activationAward actAward
        {
            get
            {
                return _actAward;
            }
            set
            {
                _actAward = value;
            }
        }

        public List<EquipData> _equipTreaList = new List<EquipData>();

        /// <summary>
        /// Kept as the raw string from the server, starting at "0"; nothing here parses it.
        /// </summary>
        private string _serverTime = "0";
        public string serverTime
        {
            get
            {
                return _serverTime;
            }
            set
            {
                _serverTime = value;
            }
        }

        /// <summary>
        /// Holds server time minus whole seconds since startup. It is 0 until first set, so a read
        /// before that returns only the seconds since startup.
        /// </summary>
        private int _realToServerTime = 0;
        public int realToServerTime
        {
            get
            {
                // Whole seconds only; the fractional part of realtimeSinceStartup is dropped on
                // both set and get.
                return _realToServerTime + (int)Time.realtimeSinceStartup;
            }
            set
            {
                // Only the offset from realtimeSinceStartup is stored, so the getter keeps
                // counting without new server messages. Example: setting 1000 at realtime 30
                // stores 970, and reading at realtime 90 returns 1060.
                _realToServerTime = value - (int)Time.realtimeSinceStartup;
            }
        }
        public int show_embatle = 1;

        /// <summary>
        /// missions and missionsDic hold the same MissionData objects; AddMission adds to both and
        /// ClearMission empties both, so the two must only be changed together.
        /// </summary>
        public List<MissionData> missions = new List<MissionData>();
        public Dictionary<int, MissionData> missionsDic = new Dictionary<int, MissionData>();
        /// <summary>
        /// Empties both mission containers so the next AddMission call rebuilds the set from
        /// scratch.
        /// </summary>
        public void ClearMission()
        {
        	missions.Clear();
        	missionsDic.Clear();
        }
        /// <summary>
        /// datas must not be null, since its Count is read before the loop starts.
        /// </summary>
        public void AddMission(List<ZensaRix.NetWork.playerMission> datas)
        {
            for (int i = 0,maxi = datas.Count; i < maxi; ++i)
            {
                ZensaRix.NetWork.playerMission mission = datas[i];
                // Ids already held are skipped, so resending a mission does not refresh it. Call
                // ClearMission first to replace the set.
                if (missionsDic.ContainsKey(mission.id))
                    continue;
                // The quest row is looked up once per new mission and kept on the MissionData, so
                // later table lookups are not needed to show it.
                quest_info.quest_info_data data = Formula_cs.GetAllQuestInfoById(mission.id);
                // Ids with no quest table row are logged and dropped, so missions and missionsDic
                // always hold the same entries.
                if (null == data)
                {
                    Logger.LogWarning("Error:quest_info.quest_info_data is null ;id=" + mission.id.ToString());
                    continue;
                }

                // done is worked out once here by Formula_cs.MissionDone from the server mission
                // and its quest row; nothing in this class recomputes it afterwards.
                MissionData missionData = new MissionData();
                missionData.mission = mission;
                missionData.data = data;
                // update information
                missionData.done = Formula_cs.MissionDone(missionData);

                missions.Add(missionData);
                missionsDic.Add(missionData.mission.id, missionData);
            }
        }

        /// <summary>
        /// Same pairing rule as missions: dailyMissions and dailyMissionsDic hold the same objects
        /// and are cleared together by ClearDailyMission.
        /// </summary>
        public List<DailyMissionData> dailyMissions = new List<DailyMissionData>();
        public Dictionary<int, DailyMissionData> dailyMissionsDic = new Dictionary<int, DailyMissionData>();
        public void ClearDailyMission()
        {
            dailyMissions.Clear();
            dailyMissionsDic.Clear();
        }
        /// <summary>
        /// Mirrors AddMission but reads the daily reward table and uses Formula_cs.DailyMissionDone
        /// for the done flag.
        /// </summary>
        public void AddDailyMission(List<ZensaRix.NetWork.playerMission> datas)
        {
            for (int i = 0, maxi = datas.Count; i < maxi; ++i)
            {
                ZensaRix.NetWork.playerMission mission = datas[i];
                // Same rules as AddMission: duplicates are skipped and ids missing from the daily
                // table are dropped, which keeps the list and the dictionary in step.
                if (dailyMissionsDic.ContainsKey(mission.id))
                    continue;
                daily_reward_info.daily_reward_info_data data = Formula_cs.GetAllDailyQuestInfoById(mission.id);
                DailyMissionData missionData = new DailyMissionData();
                if (null == data)
                {
                    // A missing daily row raises an assert here, where AddMission only logs a
                    // warning; either way the mission is skipped.
                    ZensaRix.Util.Logger.Assert(false, "error! invaild para = " + mission.id);
                    continue;
                }

                missionData.mission = mission;
                missionData.data = data;

                // update information
                missionData.done = Formula_cs.DailyMissionDone(missionData);

                dailyMissions.Add(missionData);
                dailyMissionsDic.Add(missionData.mission.id, missionData);
            }
        }

        public int gem_gacha_first = 1;
        /// <summary>
        /// One fixed object; UpdateGachaBox copies the hot slots into it, so code holding this
        /// reference sees updates without fetching it again.
        /// </summary>
        public ZensaRix.NetWork.gachaBox gacha_box = new ZensaRix.NetWork.gachaBox();
        public void UpdateGachaBox(ZensaRix.NetWork.gachaBox gb)
        {
            // A null box leaves the current hot slots unchanged and raises no event.
            if (null == gb)
            {
                return;
            }
            // Only the weekly and three daily hot slots are copied; other fields of the incoming
            // box are ignored.
            gacha_box.week_hot = gb.week_hot;
            gacha_box.day_hot1 = gb.day_hot1;
            gacha_box.day_hot2 = gb.day_hot2;
            gacha_box.day_hot3 = gb.day_hot3;
            // The event goes through the buffered factory's filtered send, so listeners may get it
            // later or merged rather than at once.
            Logic.Util.Event_UpdateGachaBox updateGachaBox = new Logic.Util.Event_UpdateGachaBox();
            IBuferfEventFactory.GetInstance().SendEvent_WithFilter(updateGachaBox);
        }

        /// <summary>
        /// Rebuilt in full by AddItems; entries are the server's itemInfo objects themselves, not
        /// copies.
        /// </summary>
        public List<ZensaRix.NetWork.itemInfo> items = new List<ZensaRix.NetWork.itemInfo>();
        /// <summary>
        /// The list is cleared before reading _items, so a null argument throws after the old items
        /// are already gone.
        /// </summary>
        public void AddItems(List<ZensaRix.NetWork.itemInfo> _items)
        {
            // Replaces the whole item list with the given one; it does not merge.
            items.Clear();
            foreach (ZensaRix.NetWork.itemInfo ar in _items)
            {
                items.Add(ar);
            }
        }
        /// <summary>
        /// Filled only by UpdataPropAward with fresh copies; the setter can swap in a different
        /// list.
        /// </summary>
        private List<ZensaRix.NetWork.itemInfo> propAward = new List<ZensaRix.NetWork.itemInfo>();
        public List<ZensaRix.NetWork.itemInfo> PropAward
        {
            get { return propAward; }
            // Replacing the list through this setter changes what UpdataPropAward clears and fills
            // next, since that method writes to propAward through both names.
            set { propAward = value; }
        }

        /// <summary>
        /// Rebuilds the award list and then opens the gift frame to show it, so each call both
        /// updates state and drives UI.
        /// </summary>
        public void UpdataPropAward(List<ZensaRix.NetWork.itemInfo> award)
        {
            // The award list is rebuilt from copies holding only id and count, so later changes to
            // the incoming objects do not reach it.
            propAward.Clear();
            for (int i = 0, maxi = award.Count; i < maxi; ++i)
            {
                // Only item_id and num are copied; any other itemInfo fields on the copy keep
                // their defaults.
                ZensaRix.NetWork.itemInfo item = new ZensaRix.NetWork.itemInfo();
                item.item_id = award[i].item_id;
                item.num = award[i].num;
                PropAward.Add(item);
            }

            // Example: awards (id 5, num 2) and (id 9, num 1) give idList [5, 9] and numList [2,
            // 1].
            List<int> idList = new List<int>();
            List<int> numList = new List<int>();
            for (int i = 0, maxi = propAward.Count; i < maxi; ++i)
            {
                idList.Add(propAward[i].item_id);
                numList.Add(propAward[i].num);
            }
            // The ids and counts go in two parallel lists whose indices match.
            UICommonUtil.ForwardGetGiftFrame(idList, numList, true, string.Empty);
        }

        /// <summary>
        /// Shop prices and limits: UpdateShopStatus writes the gold and energy fields, and
        /// SetGameConfig writes the reset and arena buy limits from VIP data.
        /// </summary>
        public GoodData good = new GoodData();
        /// <summary>
        /// The server's available and total counts become the current and sum times for gold and
        /// energy; a null argument throws on the first read.
        /// </summary>
        public void UpdateShopStatus(ZensaRix.NetWork.shopStatus ss)
        {
            good.gold_price = ss.gold_price;
            good.gold_quantity = ss.gold_quantity;
            good.energy_price = ss.energy_price;
            good.energy_quantity = ss.energy_quantity;
            good.gold_current_times = ss.gold_available;
            good.gold_sum_times = ss.gold_total;
            good.energy_current_times = ss.energy_available;
            good.energy_sum_times = ss.energy_total;
        }

        /// <summary>
        /// Empties the army card map; AddArmyData then rebuilds it one card at a time.
        /// </summary>
        public void ClearArmyCardData()
        {
            armyCardDatasDic.Clear();
        }
        /// <summary>
        /// Each card goes through the single overload below, so duplicates in one batch end with
        /// the last count for that id.
        /// </summary>
        public void AddArmyData(List<ZensaRix.NetWork.playerArmyCard> datas)
        {
            for (int i = 0, maxi = datas.Count; i < maxi; ++i)
            {
                AddArmyData(datas[i]);
            }
        }
        public void AddArmyData(ZensaRix.NetWork.playerArmyCard pc)
        {
            // Army cards are upserted by id. For a known id the count is overwritten, not added
            // to.
            if (!armyCardDatasDic.ContainsKey(pc.id))
            {
                SoldierCardData armyCardData = new SoldierCardData();
                armyCardData.id = pc.id;
                armyCardData.num = pc.num;
                armyCardDatasDic.Add(armyCardData.id, armyCardData);
            }
            else
            {
                SoldierCardData armyCardData = armyCardDatasDic[pc.id];
                armyCardData.num = pc.num;
            }
        }

        /// <summary>
        /// Paired like missions: AddPvpHistory and AddPvpHistoryAtIndexZero write both, and
        /// ClearPvpHistory clears both, keyed by the history id.
        /// </summary>
        public List<IntelligenceData> intelligenceLists = new List<IntelligenceData>();
        public Dictionary<int, IntelligenceData> intelligenceListsDic = new Dictionary<int, IntelligenceData>();

        /// <summary>
        /// Filled by AddCardData in standalone loading; a repeated card id throws from the
        /// dictionary after the list has already grown.
        /// </summary>
        public List<CardListData> cardLists = new List<CardListData>();
        public Dictionary<int, CardListData> cardListsDic = new Dictionary<int, CardListData>();
        /// <summary>
        /// roleDatas and roleDatasDic hold the same RoleData objects, keyed by the card's instance
        /// id (cardListData.id), not by hero or table card id.
        /// </summary>
        public List<RoleData> roleDatas = new List<RoleData>();
        public Dictionary<int, RoleData> roleDatasDic = new Dictionary<int, RoleData>();
        public Dictionary<int, RoleListData> roleListDatasDic = new Dictionary<int, RoleListData>();
        /// <summary>
        /// AddRoleData(List) passes this to Formula_cs.SortRoleDatas after each batch, so changing
        /// it affects the next batch sort.
        /// </summary>
        public int sortType = 1;
        public int filterType = 1;
        //排序后的英雄列表
        public List<RoleData> sortedRoleList = new List<RoleData>();
        //排序后的战魂列表
        public List<RoleData> sortedSouList = new List<RoleData>();
        /// <summary>
        /// Keyed by rune id; AddRuneListData either creates an entry or adds to or overwrites its
        /// count.
        /// </summary>
        public Dictionary<int, RuneListData> runeListDatasDic = new Dictionary<int, RuneListData>();
        public List<int> gachaHeroIdList = new List<int>();
        /// <summary>
        /// 兵牌卡列表
        /// </summary>
        public Dictionary<int, SoldierCardData> armyCardDatasDic = new Dictionary<int, SoldierCardData>();

        public BattleDataCommon battleDataCommon = new BattleDataCommon();
        /// <summary>
        /// Outer key is a form id, which is a FormationType value cast to int; inner key is the
        /// slot index. Example: AddFormData with form_id 1 and idx 3 stores under
        /// formDatasDic[1][3].
        /// </summary>
        public Dictionary<int, Dictionary<int, FormListData>> formDatasDic = new Dictionary<int, Dictionary<int, FormListData>>();
        public Dictionary<int, BuildingData> buildingDatasDic = new Dictionary<int, BuildingData>();
        /// <summary>
        /// Paired skill containers keyed by skill id; AddSkillData adds to both with no duplicate
        /// check.
        /// </summary>
        public List<SkillListData> skillLists = new List<SkillListData>();
        public Dictionary<int, SkillListData> skillListDic = new Dictionary<int, SkillListData>();
        public SkillListData passiveSkill = new SkillListData();             // 被动技能
        public PassiveSkill newPassiveSkill = new PassiveSkill();

        /// <summary>
        /// PvP containers describe the current opponent: roles by card id, one building, and
        /// formation slots grouped by form id. ClearPvpInfo empties all three.
        /// </summary>
        public Dictionary<int, PvpRoleData> pvpRoleDatasDic = new Dictionary<int, PvpRoleData>();
        public Dictionary<int, PvpBuildingData> pvpBuildingDatasDic = new Dictionary<int, PvpBuildingData>();
        /// <summary>
        /// Each form id maps to a list of slots in the order AddPvpFormData received them;
        /// GetPvpEnemyFormDataList hands out one of these lists.
        /// </summary>
        private Dictionary<int, List<PvpFormListData>> pvpFormDatasDic = new Dictionary<int, List<PvpFormListData>>();

        #region Arena===================================================
        /// <summary>
        /// Written field by field by RefreshHistory; the object itself is never replaced here.
        /// </summary>
        public arenaHighHistory m_arenaHistory = new arenaHighHistory();
        /// <summary>
        /// RefresharenaRank and RefresharenaTimes copy into this object, so references to it stay
        /// current.
        /// </summary>
        public ZensaRix.NetWork.arenaRank m_arenaRank = new ZensaRix.NetWork.arenaRank();
        /// <summary>
        /// Only ShopNextRef with type 1 writes this.
        /// </summary>
        public int nextRefresh = 0;

        /// <summary>
        /// Countdown for the next arena fight; RefresharenaRank sets its length and starts it when
        /// positive.
        /// </summary>
        public ArenaTime m_arenaRankTime = new ArenaTime();
        private ZensaRix.NetWork.playerPvpCount _pvpRemainCount = new ZensaRix.NetWork.playerPvpCount();
        #endregion  Arena

        /// <summary>
        /// Keyed by level id, each level holding its slots in the order added; key 0 holds the
        /// enemy line-up rebuilt by UpDataFormData.
        /// </summary>
        public Dictionary<int, List<PveFormInfoData>> pveFormDatasDic = new Dictionary<int, List<PveFormInfoData>>();
        /// <summary>
        /// Filled by InitAll_cards_info and keyed by table card_id.
        /// </summary>
        public Dictionary<int, ZensaRix.Db.all_cards_info.all_cards_info_data> cardGet_CardId = new Dictionary<int, ZensaRix.Db.all_cards_info.all_cards_info_data>();
        /// <summary>
        /// A SortedList, so keys run in ascending stage id; GetLastPveStageID depends on that
        /// order.
        /// </summary>
        public SortedList<int, StageListData> myPveStages = new SortedList<int, StageListData>();       //<stage_id, data> 玩况已开启关卡数据
        /// <summary>
        /// Keyed by stage id; AddPvpStage keeps the first object per id and NetPvpstage later swaps
        /// that object's PvP data.
        /// </summary>
        private Dictionary<int, StageListData> myPvpStageDict = new Dictionary<int, StageListData>();  // 竞技关卡信息表
        /// <summary>
        /// Holds the same StageListData objects as myPveStages, grouped by map; inner keys are
        /// stage ids as inserted by AddStageByTotalContainer, so each map's stages iterate in
        /// ascending id.
        /// </summary>
        private Dictionary<int, SortedDictionary<int, StageListData>> mTotalStageDict = new Dictionary<int, SortedDictionary<int, StageListData>>();   // <mapId, stageData<sortId, stageData>>

        /// <summary>
        /// Key is the id named in a stage's unlock_stage column; the value is the stage that names
        /// it, which later receives that id's PvP data.
        /// </summary>
        private Dictionary<int, StageListData> unlockStagePvedict = new Dictionary<int, StageListData>();         //<stage_id, data> 玩况已开启关卡数据

        public int currentStageid = 0;   // 当前活动关卡id
        public int curStageMapId = 0;   // 当前活动地图id
        /// <summary>
        /// Lookups build this key with MapRewardData.GenMapBoxKey, while inserts key by the
        /// object's GetHashCode. An entry is found only when the two give the same number.
        /// </summary>
        public Dictionary<int, MapRewardData> mapRewardDic = new Dictionary<int, MapRewardData>();      // <mapID*10000+diff*10+boxIndex, rewardData>

        /// <summary>
        /// Guarded by lock(mails) inside MailEnqueue; other readers of this list do not take that
        /// lock here.
        /// </summary>
        public List<Mail> mails = new List<Mail>();

        /// <summary>
        /// Replaced wholesale by loadCacheByDB, so code that kept the old reference will not see
        /// later changes; NetUpdata_Meta and the name methods edit it in place.
        /// </summary>
        public ZensaRix.Db.user_list.user_list_data userListData = new ZensaRix.Db.user_list.user_list_data();        // current user

        /// <summary>
        /// Set from the arena rank's player_id in RefresharenaRank.
        /// </summary>
        public string playerId = string.Empty;

        /// <summary>
        /// Starts at 1 and follows the id of the most recent NetUpdata_Card message.
        /// </summary>
        private int LAST_CARD_ID = 1;

        public DropInfoData dropInfodata = new DropInfoData();

        /// <summary>
        /// Four rows of four damage factors, one row per suit table entry in enumeration order,
        /// filled by loadCacheByDB; rows with no table entry keep their previous values.
        /// </summary>
        public int[,] SuitInfoArray = new int[4, 4];

        /// <summary>
        /// Rebuilt in full by RefArenaRecor, one record per server history entry.
        /// </summary>
        public List<ChallengeRecordData> arenaRecorlist = new List<ChallengeRecordData>();
        public ZensaRix.NetWork.arenaHistory recor = new ZensaRix.NetWork.arenaHistory();
        /// <summary>
        /// Shop type, then slot position, to the item in that slot; RefArenaShop replaces a shop
        /// type's whole map at once.
        /// </summary>
        public Dictionary<int, Dictionary<int, ArenaShopData>> arenshop = new Dictionary<int, Dictionary<int, ArenaShopData>>();
        /// <summary>
        /// Upserted by cell id through UpdateShopRefreshPrice; entries are never removed here.
        /// </summary>
        public List<ZensaRix.NetWork.cellMap> ShopRefreshPrice = new List<ZensaRix.NetWork.cellMap>();
        /// <summary>
        /// RefRobArenaTarget stores the server lists by reference into this object.
        /// </summary>
        public RobArena robArena = new RobArena();

        /// <summary>
        /// Replaced by SetRankInfo with the incoming object after its cards are filtered to the
        /// formation.
        /// </summary>
        public ZensaRix.NetWork.playerArenaRank rankInfo = new ZensaRix.NetWork.playerArenaRank();
        /// <summary>
        /// Keyed by the numeric rank parsed from the server string, so iteration runs from the
        /// lowest rank number up.
        /// </summary>
        public SortedList<int, ArenaListRe> arenalist = new SortedList<int, ArenaListRe>();
        /// <summary>
        /// Kept in the server's order when RefreshArenaList is called with any j other than 1.
        /// </summary>
        public List<ArenaListRe> ranklist = new List<ArenaListRe>();
        public RobTarget Roblist = new RobTarget();

        public bool loadStageInfoFinishFlag = true;
        public bool loadEntryDataFinishFlag = true;
        /// <summary>
        /// 各个精英副本新增关卡 剧情信息 1,2,3 是否进入 
        /// </summary>
        public int[] newPveStageIdStoryInfo = new int[4];

        /// <summary>
        /// FIFO of names; the single-name add and getPendingPlayerName both lock on this object.
        /// </summary>
        private Queue<string> PendingPlayerName = new Queue<string>();
        /// <summary>
        /// Adds under lock(this), the same lock getPendingPlayerName takes.
        /// </summary>
        public void AddPendingPlayerName(string name)
        {
            lock (this)
            {
                PendingPlayerName.Enqueue(name);
            }
        }
        /// <summary>
        /// Enqueues in list order, so the first name in the list is the first one
        /// getPendingPlayerName returns.
        /// </summary>
        public void AddPendingPlayerName(List<string> names)
        {
            for (int i = 0, maxi = names.Count; i < maxi; ++i)
            {
                PendingPlayerName.Enqueue(names[i]);
            }
        }
        /// <summary>
        /// Removes and returns one name per call, oldest first.
        /// </summary>
        public string getPendingPlayerName()
        {
            string name = string.Empty;
            // Returns an empty string when the queue is empty, never null.
            lock (this)
            {
                if (PendingPlayerName.Count > 0)
                {
                    name = PendingPlayerName.Dequeue();
                }
            }
            return name;
        }

        public int updateNameCost { get; set; }

        /// <summary>
        /// FIFO like PendingPlayerName; getUpdateName takes the same lock(this) as the pending-name
        /// queue.
        /// </summary>
        private Queue<string> UpdateName = new Queue<string>();
        /// <summary>
        /// Appends in list order; earlier entries already queued are returned first.
        /// </summary>
        public void AddUpdateName(List<string> names)
        {
            for (int i = 0, maxi = names.Count; i < maxi; ++i)
            {
                UpdateName.Enqueue(names[i]);
            }
        }
        /// <summary>
        /// Dequeues the oldest name; because it locks on this object, it waits while
        /// getPendingPlayerName or the single-name add holds the same lock.
        /// </summary>
        public string getUpdateName()
        {
            string name = string.Empty;
            // An empty queue gives an empty string.
            lock (this)
            {
                if (UpdateName.Count > 0)
                {
                    name = UpdateName.Dequeue();
                }
            }
            return name;
        }
        /// <summary>
        /// Drops every queued update name at once.
        /// </summary>
        public void removeUpdateName()
        {
            UpdateName.Clear();
        }
        public void removePendingPlayerName()
        {
            PendingPlayerName.Clear();
        }
        /// <summary>
        /// In-memory copies of the login identity; SaveToken and LoadLocalToken keep them in step
        /// with PlayerPrefs.
        /// </summary>
        private string _userAccount = string.Empty;
        private string _token = string.Empty;
        private string _userid = string.Empty;
        public string userid
        {
            set { _userid = value; }
            get { return _userid; }
        }
        public string token
        {
            set { _token = value; }
            get { return _token; }
        }
        public string userAccount
        {
            set { _userAccount = value; }
            get { return _userAccount; }
        }
        /// <summary>
        /// PlayerPrefs.GetString returns an empty string for a missing key, so on a first run all
        /// three fields become empty rather than null.
        /// </summary>
        public void LoadLocalToken()
        {
            userid = PlayerPrefs.GetString("userid");
            token = PlayerPrefs.GetString("token");
            userAccount = PlayerPrefs.GetString("account");
            Logger.LogMsg("=========== LoadLocalToken userid=" + userid + " account=" + userAccount);
        }
        public const string playSoundKey = "playsound";
        /// <summary>
        /// Stored as an int; GetPlaySound reads 0 as off and any other value as on.
        /// </summary>
        public void SavePlaySound(int play)
        {
            PlayerPrefs.SetInt(playSoundKey, play);
        }
        public bool GetPlaySound()
        {
            // Sound defaults to on when the key was never saved; a stored 0 turns it off and any
            // other value turns it on.
            if (PlayerPrefs.HasKey(playSoundKey))
            {
                return 0 != PlayerPrefs.GetInt(playSoundKey);
            }
            return true;
        }
        /// <summary>
        /// The parameter userAccount has the same name as the property, so this.userAccount is
        /// needed to write the property rather than the argument.
        /// </summary>
        public void SaveToken(string aUserid, string aToken, string userAccount)
        {
            userid = aUserid;
            token = aToken;
            this.userAccount = userAccount;
            PlayerPrefs.SetString("userid", userid);
            PlayerPrefs.SetString("token", token);
            PlayerPrefs.SetString("account", this.userAccount);
            Logger.LogMsg("============== SaveToken userid=" + aUserid + " account=" + userAccount);
        }

        public void RemoveLocalToken()
        {
            // DeleteAll removes every PlayerPrefs key, not only the token keys, so the sound
            // setting and the MS, useridjp and appidjp values are erased too.
            PlayerPrefs.DeleteAll();
        }

        /// <summary>
        /// -1 until some caller assigns a server id.
        /// </summary>
        public int currentServerId = -1;

        /// <summary>
        /// UpdateSignData copies month, count and today into this object; ClearSignData empties
        /// only dailyGiftList, not this object.
        /// </summary>
        public PlayerSign sign = new PlayerSign();
        public List<DailyGift> dailyGiftList = new List<DailyGift>();
        public void ClearSignData()
        {
            dailyGiftList.Clear();
        }
        /// <summary>
        /// A null message is ignored, keeping the previous sign data.
        /// </summary>
        public void UpdateSignData(ZensaRix.NetWork.playerSign ps)
        {
            if (null == ps)
            {
                return;
            }
            sign.daily_gift_month = ps.month;
            sign.daily_gift_count = ps.cnt;
            sign.today = ps.today;
        }
        /// <summary>
        /// 每日重置数据
        /// </summary>
        public void DateChangeUpdate(ZensaRix.NetWork.playerSign ps)
        {
            // Daily reset zeroes the PvE attempt counts in both stage containers and the PvP
            // refresh counts. Stars and other progress are left as they are.
            UpdateSignData(ps);
            // Both containers are walked because a stage can be reached through either; for stages
            // added by AddPveStage they are the same objects, so the second loop zeroes the same
            // counts again.
            foreach (StageListData stageListData in myPveStages.Values)
            {
                if (null != stageListData.pveStageListData)
                {
                    stageListData.pveStageListData.times = 0;
                }
            }
            foreach (SortedDictionary<int, StageListData> ssd in mTotalStageDict.Values)
            {
                foreach (StageListData sldd in ssd.Values)
                {
                    if (null != sldd.pveStageListData)
                    {
                        sldd.pveStageListData.times = 0;
                    }
                }
            }
            // PvP stages reset their refresh count only; stages without PvP data are skipped.
            foreach (StageListData stageListData in myPvpStageDict.Values)
            {
                if (null != stageListData.pvpStageListData)
                {
                    stageListData.pvpStageListData.refresh_times = 0;
                }
            }
        }

        public List<MissionData> dailyQuestList = new List<MissionData>();

        /// <summary>
        /// Indexed by the EMainFeature value; UpdateMainFeatrue copies the server's module list
        /// into it.
        /// </summary>
        public List<int> main_feature = new List<int>();
        public List<RoleData> zero_souls = new List<RoleData>();
        public void UpdateMainFeatrue(List<int> feature)
        {
            // A null list keeps the previous flags; an empty list clears them, and
            // GetMainFeatureStatus then treats every feature as open.
            if (null == feature)
                return;

            main_feature.Clear();
            for (int i = 0; i < feature.Count; ++i)
            {
                main_feature.Add(feature[i]);
            }
        }

        /// <summary>
        /// Example: with main_feature [1, 2, 3, 0], feature 0 is open, 1 and 2 are closed with
        /// their tips when show_msg is true, 3 is closed silently, and 9 is open because it is past
        /// the end.
        /// </summary>
        public bool GetMainFeatureStatus(EMainFeature feature, bool show_msg = true)
        {
            // Missing or short flag data counts as open. Only an explicit value closes a feature.
            if (null == main_feature || main_feature.Count <= 0)
                return true;

            // A feature value beyond the list is treated as open, so new enum values stay usable
            // until the server sends flags for them.
            if ((int)feature >= main_feature.Count)
                return true;

            // 1 means open. 2 and 3 are closed with different tip texts, and any other value is
            // closed with no message.
            if (1 == main_feature[(int)feature])
            {
                return true;
            }
            else if (2 == main_feature[(int)feature])
            {
                if (show_msg)
                    MessageBox.Show(MLangMgr.Inst().GetText(70158), EMsgBoxType.eTips);
            }
            else if (3 == main_feature[(int)feature])
            {
                if (show_msg)
                    MessageBox.Show(MLangMgr.Inst().GetText(800098), EMsgBoxType.eTips);
            }

            return false;
        }

        /// <summary>
        /// Stored under the "MS" key; RemoveLocalToken erases it along with every other key.
        /// </summary>
        public void SetMigrationStatus(string password)
        {
            PlayerPrefs.SetString("MS", password);
        }
        public string GetMigrationStatus()
        {
            return PlayerPrefs.GetString("MS");
        }
        /// <summary>
        /// Stored under "useridjp", separate from the "userid" key that SaveToken writes.
        /// </summary>
        public void SetUserID(string uid)
        {
            PlayerPrefs.SetString("useridjp", uid);
        }

        /// <summary>
        /// Returns the stored value, which PlayerPrefs gives as an empty string when the key is
        /// missing.
        /// </summary>
        public string GetUserID()
        {
            if (PlayerPrefs.GetString("useridjp") != null)
                return PlayerPrefs.GetString("useridjp");
            else
                return "";
        }

        /// <summary>
        /// Stored under "appidjp" and read back by GetAppID.
        /// </summary>
        public void SetAppID(string appid)
        {
            PlayerPrefs.SetString("appidjp", appid);
        }
        public string GetAppID()
        {
            return PlayerPrefs.GetString("appidjp");
        }



        /// <summary>
        /// init and ClearCurUserInfo set this to ePveAct; it is cast to int as the key into
        /// formDatasDic by the force, slot and avatar lookups.
        /// </summary>
        public FormationType curFormationtype
        {
            get
            {
                return _curFormationtype;
            }
            set
            {
                _curFormationtype = value;
            }
        }
        FormationType _curFormationtype;

        /// <summary>
        /// pve副本，或者编队，悬浮框显示，左右两边英雄的缩略图资源名
        /// </summary>
        public void GetResNameOfRolesInBattle(EPlayerSide side, ERoleFilter type,out List<string> avatar_name,out List<int> role_id)
        {
            // Both out lists are built before any early return, so callers always get non-null
            // lists, possibly empty. The story path fills only avatar_name, so role_id stays empty
            // there.
            avatar_name = new List<string>();
            role_id = new List<int>();

            // Scripted story battles take avatars from pve form info instead of live data:
            // performId 2 for player A and 1 for the other side. The 999 cap means no practical
            // limit.
            if (StageBattleFactory.GetCurStageBattle() == Welvavex.Logic.Stage.StageBattle_Perform.GetInstace())
            {
                avatar_name = GetRoleNames_Perform(999, side == EPlayerSide.ePlayerA? 2: 1);
                return;
            }
            
            // The enemy side reads table-based line-ups and filters them by team and show types;
            // the player side below reads the live formation.
            if (side == EPlayerSide.ePlayerB)
            {
                var mapData = LocalUserData.GetInstance().pveFormDatasDic;

                // If the dictionary has entries but none under key 0, the lookup below throws
                // KeyNotFoundException.
                if (0 >= mapData.Count)
                { Logger.LogWarning("error! pve enemy not found!"); return; }

                // The enemy line-up is read from level id 0, which is the key UpDataFormData
                // fills.
                List<PveFormInfoData> enemyHeroDatas = mapData[0];

                // Entries with an empty avatar name are skipped before filtering, so avatar_name
                // and role_id always grow together on this side.
                for (int i = 0, maxi = enemyHeroDatas.Count; i < maxi; ++i)
                {
                   if( string.IsNullOrEmpty(enemyHeroDatas[i].heroInfo.avatar_name) )
                   {
                       continue;
                   }

                    // Each filter adds the same pair of avatar name and role id, only the test
                    // differs; eAll takes every entry that has an avatar.
                    switch (type)
                    {
                        case ERoleFilter.eTower:
                            // Enemy buildings are listed only when the current map is not on hard
                            // difficulty.
                            if (Scene.IGameMapFactory.GetInstance().GetCurMapDifficulty() != EStageDifficulty.eHard &&
                                BattleTeam.Imple.Team.IsBuilding((ETeamType)enemyHeroDatas[i].pveFormInfoData.team_type))
                            {
                                avatar_name.Add(enemyHeroDatas[i].heroInfo.avatar_name);
                                role_id.Add(enemyHeroDatas[i].heroInfo.id);
                            }
                            break;

                        case ERoleFilter.eHero:
                            if (BattleTeam.Imple.Team.IsHero((EShowType)enemyHeroDatas[i].pveFormInfoData.show_type))
                            {
                                avatar_name.Add(enemyHeroDatas[i].heroInfo.avatar_name);
                                role_id.Add(enemyHeroDatas[i].heroInfo.id);
                            }
                            break;

                        case ERoleFilter.eBoss:
                            if (BattleTeam.Imple.Team.IsBoss((EShowType)enemyHeroDatas[i].pveFormInfoData.show_type))
                            {
                                avatar_name.Add(enemyHeroDatas[i].heroInfo.avatar_name);
                                role_id.Add(enemyHeroDatas[i].heroInfo.id);
                            }
                            break;

                        case ERoleFilter.eAll:
                            avatar_name.Add(enemyHeroDatas[i].heroInfo.avatar_name);
                            role_id.Add(enemyHeroDatas[i].heroInfo.id);
                            break;

                        default:
                            Logger.LogWarning("error! unknown ERoleFilter = " + type);
                            break;
                    }
                }

            }
            else if (side == EPlayerSide.ePlayerA)
            {
                // A missing formation for the current type logs a warning and returns the empty
                // lists.
                if (!LocalUserData.GetInstance().formDatasDic.ContainsKey((int)LocalUserData.GetInstance().curFormationtype))
                {
                    Logger.LogWarning("error! formDatasDic not contain " + LocalUserData.GetInstance().curFormationtype);
                    return;
                }

                Dictionary<int, FormListData> selfRoleDatas = LocalUserData.GetInstance().formDatasDic[(int)LocalUserData.GetInstance().curFormationtype];

                // Slots are visited in the dictionary's enumeration order, not sorted by slot
                // index.
                foreach (var item in selfRoleDatas)
                {
                    FormListData flData = item.Value;
                    // Slots whose card is not among the player's heroes are skipped, not reported.
                    if (null == flData.cardListData){ continue; }
                    if (!LocalUserData.GetInstance().roleDatasDic.ContainsKey(item.Value.cardListData.id))
                    { continue; }

                    RoleData data = LocalUserData.GetInstance().roleDatasDic[item.Value.cardListData.id];
                    if (null == data) { continue; }
                    // Only eTower and eHero add anything on the player side; eAll, eBoss and any
                    // other filter leave the lists empty.
                    switch (type)
                    {
                        case ERoleFilter.eTower:
                            if(BattleTeam.Imple.Team.IsBuilding((ETeamType)flData.formListData.team_type))
                            {
                                avatar_name.Add(data.roleHeroInfo.avatar_name);
                                role_id.Add(data.roleHeroInfo.id);
                            }
                            break;

                        case ERoleFilter.eHero:
                            // The player side tests IsHero against team_type, while the enemy side
                            // uses show_type.
                            if(BattleTeam.Imple.Team.IsHero((EShowType)flData.formListData.team_type))
                            {
                                avatar_name.Add(data.roleHeroInfo.avatar_name);
                                role_id.Add(data.roleHeroInfo.id);
                            }
                            break;

                        case ERoleFilter.eBoss:
                            // Bosses never come from the player's own formation.
                            break;
                    }
                    
                }
            }
            else
            {
                Logger.LogWarning("error! unknown side = " + side);
            }
        }
        //获得剧情关卡头像
        public List<string> GetRoleNames_Perform(int aMax,int performId)
        {
            // The ini dictionary names team_type and hero_id as int columns and is passed with
            // performId to Formula_cs.GetPveFormInfo.
            int max = aMax;
            List<string> ret = new List<string>();
            Dictionary<string, string> ini = new Dictionary<string, string>();
            ini.Add("team_type", "int");
            ini.Add("hero_id", "int");
            List<pve_form_info.pve_form_info_data> heros = Formula_cs.GetPveFormInfo(performId,ini);
            ZensaRix.Db.role_info.role_info_data info = null;
            // Example with aMax 2 and heroes whose avatars are A, A, B: A is added (max 1), the
            // second A is skipped, B is added (max 0) and the loop stops. With aMax 0 one name is
            // still added before the check stops the loop.
            for (int i = 0, maxi = heros.Count; i < maxi; ++i)
            {
                info = Formula_cs.GetRoleInfo(heros[i].hero_id);
                if (null == info) { continue; }
                // Avatars are de-duplicated, and only new names count against the limit.
                if (!ret.Contains(info.avatar_name))
                {
                    ret.Add(info.avatar_name);
                    max--;
                }
                if (0 >= max) { break; }
            }
            return ret;
        }
        /// <summary>
        /// True only when the current formation has an entry at pos; an entry whose card is null
        /// still counts as occupied.
        /// </summary>
        public bool FormPosHasHero(int pos)
        {
            // Throws KeyNotFoundException if the current formation type has no entry yet.
            Dictionary<int, FormListData> cardListData = formDatasDic[(int)GetInstance().curFormationtype];
            if (cardListData.ContainsKey(pos))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The row is wrapped and added to both skill containers under its id.
        /// </summary>
        public void AddSkillData(skill_list.skill_list_data data)
        {
            SkillListData skillListData = new SkillListData();
            skillListData.skillData = data;
            skillLists.Add(skillListData);
            // Adding a skill whose id is already present throws from Dictionary.Add.
            skillListDic.Add(skillListData.skillData.id, skillListData);
        }

        /// <summary>
        /// Each server skill becomes a new skill row with its type, id, slot and five card fields
        /// copied, then goes through the single-row overload.
        /// </summary>
        public void AddSkillData(List<ZensaRix.NetWork.playerSkill> skillDatas)
        {
            for (int i = 0, maxi = skillDatas.Count; i < maxi; i++)
            {
                ZensaRix.NetWork.playerSkill item = skillDatas[i];
                skill_list.skill_list_data skillData = new skill_list.skill_list_data();
                skillData.active = item.active;
                skillData.skill_type = item.skill_type;
                skillData.skill_id = item.skill_id;
                skillData.pos = item.pos;
                skillData.card1 = item.card1;
                skillData.card2 = item.card2;
                skillData.card3 = item.card3;
                skillData.card4 = item.card4;
                skillData.card5 = item.card5;
                AddSkillData(skillData);
            }
        }

        /// <summary>
        /// 根据类型获取对应的币种数量
        /// </summary>
        public int GetShopCionCountByType(int shopType)
        {
            // Unknown shop types log a warning and report 0 coins.
            switch ((ShopType)shopType)
            {
                case ShopType.eArenaShop:
                    return GetInstance().userListData.arena_money;
                case ShopType.eGloryShop:
                    // Glory coins come from GameActInstance, which is created on first access if
                    // needed.
                    return GetInstance().GameActInstance.GloryIcon;
                default:
                    ZensaRix.Util.Logger.LogWarning("not found ShopCion for shopType:" + shopType.ToString());
                    break;
            }
            return 0;
        }
        /// <summary>
        /// A null result means no PvP formation has been added since the last ClearPvpInfo.
        /// </summary>
        public List<PvpFormListData> GetPvpEnemyFormDataList()
        {
            if (null == pvpFormDatasDic)
            {
                ZensaRix.Util.Logger.LogWarning(" GetPvpFormDataList pvpFormDatasDic is Null! ");
                return null;
            }
            List<PvpFormListData> ret = null;
            // Returns the first non-null formation list in dictionary enumeration order. Callers
            // expect a single enemy formation; null means there is none.
            foreach (var item in pvpFormDatasDic.Values)
            {
                ret = item;
                if (null != ret)
                {
                    break;
                }
            }
            return ret;
        }
        /// <summary>
        /// Overwrites the four history fields together; callers pass new values for all of them.
        /// </summary>
        public void RefreshHistory(int newrank, int newmr, int awardnum, int mrc)
        {

            m_arenaHistory.awardNum = awardnum;
            m_arenaHistory.newRank = newrank;
            m_arenaHistory.newMr = newmr;
            m_arenaHistory.mrc = mrc;
        }
        /// <summary>
        /// Updates the arena fight counts without touching rank or the cooldown timer.
        /// </summary>
        public void RefresharenaTimes(int addTimes, int totalTimes, int usedTimes)
        {
            m_arenaRank.totalTimes = totalTimes;
            m_arenaRank.addTimes = addTimes;
            m_arenaRank.usedTimes = usedTimes;
        }
        /// <summary>
        /// A null message is ignored; otherwise the arena fields are copied one by one and playerId
        /// follows the arena player id.
        /// </summary>
        public void RefresharenaRank(ZensaRix.NetWork.arenaRank stc)
        {
            if (null == stc)
                return;
            m_arenaRank.rank = stc.rank;
            m_arenaRank.addTimes = stc.addTimes;
            m_arenaRank.player_id = stc.player_id;
            playerId = stc.player_id;
            m_arenaRank.totalTimes = stc.totalTimes;
            m_arenaRank.usedTimes = stc.usedTimes;
            m_arenaRank.rankAward = stc.rankAward;
            m_arenaRank.mr = stc.mr;
            m_arenaRank.buyCost = stc.buyCost;
            m_arenaRank.buyTotalTimes = stc.buyTotalTimes;
            m_arenaRank.buy_cnt = stc.buy_cnt;
            m_arenaRank.nextFightTime = stc.nextFightTime;

            // The arena cooldown countdown starts only for a positive nextFightTime.
            m_arenaRankTime.timelength = stc.nextFightTime;
            if (0.0f < m_arenaRankTime.timelength)
                m_arenaRankTime.StarMarquee();
        }

        /// <summary>
        /// Shared activity data for this user; the glory coin count read by GetShopCionCountByType
        /// and written by NetUpdata_Meta lives here.
        /// </summary>
        public GameActData GameActInstance
        {
            get
            {
                // Created lazily on first access, so callers never see null.
                if (mGameActInstance == null)
                {
                    mGameActInstance = new GameActData();
                }
                return mGameActInstance;
            }
        }

        private GameActData mGameActInstance;
        #region pvp-----------------

        public ZensaRix.NetWork.playerPvpCount pvpRemainCount
        {
            get { return _pvpRemainCount; }
            set { _pvpRemainCount = value; }
        }
        #endregion pvp================

        /// <summary>
        /// A read-only alias for totalStageDict, so both names reach the same container.
        /// </summary>
        public Dictionary<int, SortedDictionary<int, StageListData>> TotalStageListDatas
        {
            get
            {
                return totalStageDict;
            }
        }
        /// <summary>
        /// The setter replaces the whole per-map container without touching myPveStages, so the two
        /// can then hold different stages.
        /// </summary>
        public Dictionary<int, SortedDictionary<int, StageListData>> totalStageDict
        {
            get
            {
                return mTotalStageDict;
            }
            set
            {
                mTotalStageDict = value;
            }
        }
        /// <summary>
        /// Example: a stage with id 301 on map 3 creates the map-3 container if missing and stores
        /// the stage under key 301.
        /// </summary>
        public void AddStageByTotalContainer(StageListData stage)
        {
            int mapId = stage.stageInfoData.map_id;
            if (totalStageDict.ContainsKey(mapId))
            {
                // Throws if the same stage id is added to the same map twice; callers guard with
                // myPveStages.ContainsKey.
                totalStageDict[mapId].Add(stage.stageInfoData.id, stage);
            }
            else
            {
                var sd = new SortedDictionary<int, StageListData>();
                totalStageDict.Add(mapId, sd);
                sd.Add(stage.stageInfoData.id, stage);
            }
        }

        /// <summary>
        /// pve活动-战斗力添加方式 -- type == 1：pve配置，获取其他地方类型
        /// </summary>
        public int GetPlayerShowForce(int type)
        {
            // Accumulates in a float and truncates to int at the end. Slots whose card is missing
            // from roleDatasDic add nothing.
            float ret = 0f;
            // Returns 0 when the formation type has no entry or a null entry. Example: slots whose
            // roles give forces 1200 and 800 return 2000.
            if (null == formDatasDic
                || !formDatasDic.ContainsKey(type)
                || null == formDatasDic[type])
            {
                Logger.LogWarning(" GetPlayerShowForce formDatasDic Data Error!");
                return (int)ret;
            }
            // data and force are reused across iterations; each slot's force comes from
            // Formula_cs.GetPlayerRoleDataForce.
            RoleData data = null;
            int force = 0;
            foreach (var kvp in formDatasDic[type])//pve地图 或者 玩家自己号 缓存配置数据
            {

                if (null == kvp.Value.cardListData)
                {
                    Logger.LogWarning(" Error:" + kvp.Key + " kvp.value.cardListData is null! ");
                    continue;
                }

                if (!roleDatasDic.ContainsKey(kvp.Value.cardListData.id))
                {
                    Logger.LogWarning(" not found cardlistId:" + kvp.Value.cardListData.id + " in player roleDataDic!");
                    continue;
                }

                data = roleDatasDic[kvp.Value.cardListData.id];
                force = Formula_cs.GetPlayerRoleDataForce(data);
                ret += force;
            }

            return (int)ret;
        }

        /// <summary>
        /// 玩家自己的号上 -- 此参数传参时只做初始化判断，真正计算时 会根据 FormType 类型 不同自动转换
        /// </summary>
        public int GetPlayerShowForce(FormationType type = FormationType.eMax)
        {
            // eMax means "use the current formation type".
            return GetPlayerShowForce((int)(type == FormationType.eMax ? GetInstance().curFormationtype : type));
        }

        /// <summary>
        /// Callers can read stageInfoData without a null check, but must check pveStageListData
        /// before reading progress.
        /// </summary>
        public StageListData GetPveStageDataById(int id)
        {
            StageListData ret = null;
            if (myPveStages.ContainsKey(id))
            {
                ret = myPveStages[id];
            }
            else
            {
                // Stages the player has not opened return a fresh object with table info only and
                // null progress data, never null itself.
                ret = new StageListData();
                ret.stageInfoData = ZensaRix.Db.stage_info.GetDataById(id);
                ret.pveStageListData = null;
                ret.pvpStageListData = null;
            }
            return ret;
        }
        /// <summary>
        /// Used by loadMyLevels; a repeated stage id throws, first from the per-map container.
        /// </summary>
        public void AddPveStage(StageListData data)
        {
            AddStageByTotalContainer(data);
            // Goes into both the per-map container and myPveStages, so both index the same object.
            myPveStages.Add(data.stageInfoData.id, data);
        }

        /// <summary>
        /// Return values are ignored here, so no caller learns which stages were new.
        /// </summary>
        public void AddPveStage(List<ZensaRix.NetWork.playerPveStage> pveStageData)
        {
            for (int i = 0, maxi = pveStageData.Count; i < maxi; ++i)
            {
                ZensaRix.NetWork.playerPveStage player = pveStageData[i];
                AddPveStage(player.id, Formula_cs.GetStageMapID(player.id), player.stars, player.times, player.end2, player.reset, player.resetCost);
            }
        }
        /// <summary>
        /// 添加PvE关卡数据 ---- 作为服务器推送协议 时启用检测， 用于自动跳转关卡界面 ，指向下一关
        /// </summary>
        public int AddPveStage( int id, int map_id, int star, int times, int story_end2, int reset, int resetCost)
        {
            // Returns the stage id only when the stage is newly added. An update returns 0.
            int ret = 0;
            if (!myPveStages.ContainsKey(id))
            {
                // A new stage gets an empty PvP row and a PvE progress row built from the
                // arguments, with difficulty taken from the stage table row.
                StageListData data = new StageListData();
                stage_info.stage_info_data stageInfoData = Formula_cs.GetPveStageInfoDataByID(id);
                data.stageInfoData = stageInfoData;
                data.pvpStageListData = new pvp_stage_list.pvp_stage_list_data();
                data.pveStageListData = new pve_stage_list.pve_stage_list_data(id, Formula_cs.GetStageMapID(id), stageInfoData.difficulty, star, times, 0, story_end2, 0, reset, resetCost);

                AddStageByTotalContainer(data);
                myPveStages.Add(data.stageInfoData.id, data);

                //解锁的关卡数据
                ret = data.stageInfoData.id;
                // unlock_stage 0 means the stage unlocks nothing, so nothing is recorded for it.
                int unlockId = stageInfoData.unlock_stage;
                // Records the stage that unlocks unlockId. If several name the same unlock, the
                // first one added keeps the entry, and AddPvpStage later copies that PvP data into
                // it.
                if ((unlockId != 0) && (!unlockStagePvedict.ContainsKey(unlockId)))
                {
                    unlockStagePvedict.Add(unlockId, data);
                }
            }
            else
            { 
                    StageListData data = myPveStages[id];
                    // An existing stage takes the server's star, times and reset values as given.
                    // end2 and map are not touched here.
                    data.pveStageListData.star = star;
                    data.pveStageListData.times = times;
                    data.pveStageListData.reset = reset;
                    data.pveStageListData.resetcost = resetCost;
            }
            return ret;
        }

        /// <summary>
        /// Unknown stage ids are ignored without a log.
        /// </summary>
        public void NetUpdataPveStageStart(int id, int star)
        {
            if (myPveStages.ContainsKey(id))
            {
                // Stars only ever rise through this path.
                if (myPveStages[id].pveStageListData.star < star)
                {
                    myPveStages[id].pveStageListData.star = star;
                }
            }
        }

        /// <summary>
        /// Star, map and end2 are left as they were; an unknown id only asserts.
        /// </summary>
        public void UpdatePveStageDate(int id, ZensaRix.NetWork.playerPveStage player)
        {
            if (myPveStages.ContainsKey(id))
            {
                myPveStages[id].pveStageListData.times = player.times;
                myPveStages[id].pveStageListData.reset = player.reset;
                myPveStages[id].pveStageListData.resetcost = player.resetCost;
            }
            else
            {
                Logger.Assert(false, "myPveStages not exist id，id=" + id.ToString());
            }
        }

        /// <summary>
        /// Returns null for an id with no PvP entry, unlike GetPveStageDataById, which always
        /// returns an object.
        /// </summary>
        public StageListData GetPvpStageDictById(int id)
        {
            if (myPvpStageDict.ContainsKey(id))
            {
                return myPvpStageDict[id];
            }
            return null;
        }
        /// <summary>
        /// Returns a new list, so callers can change it without affecting the stage dictionary; the
        /// stage objects inside are shared.
        /// </summary>
        public List<StageListData> GetPvpStageArray()
        {
            return new List<StageListData>(myPvpStageDict.Values);
        }
        /// <summary>
        /// A null message is ignored with no event raised.
        /// </summary>
        public void NetPvpstage(ZensaRix.NetWork.playerPvpStage srcData)
        {
            if (null == srcData)
            { return; }

            //添加PVP关卡。
            pvp_stage_list.pvp_stage_list_data data = new pvp_stage_list.pvp_stage_list_data();
            // A fresh PvP row is built every time, so an update replaces the stage's PvP object
            // instead of editing it; holders of the old row keep the old values.
            data.stage_id = srcData.id;
            data.map_id = Formula_cs.GetStageMapID(srcData.id);
            data.status = srcData.status;
            data.level = srcData.level;
            data.s_player_name = srcData.s_player_name;
            data.player_id = srcData.player_id;
            data.outcome = srcData.outcome;
            data.player_role_id = srcData.player_role_id;
            data.player_force = srcData.player_force;
            data.refill_duration = srcData.refill_duration;
            data.revolt = srcData.revolt;
            data.revolt_time = srcData.revolt_time;
            data.protect_time = srcData.protect_time;
            data.refresh_times = srcData.refresh_times;

            // A known stage gets new PvP data and its outcome clock restarted. A new stage is
            // added and gets a one-minute Event_PvpOutcomePeriod timer, so there is one timer per
            // stage id the first time it is seen.
            if (myPvpStageDict.ContainsKey(srcData.id))
            {
                myPvpStageDict[srcData.id].pvpStageListData = data;
                // The clock value is truncated to whole seconds before being stored.
                myPvpStageDict[srcData.id].outcomeStartTime = (int)ZensaRix.Time.Clock.GetInstance().GetRealtimeSinceStartup();
            }
            else
            {
                StageListData stage = new StageListData();
                stage.stageInfoData = Formula_cs.GetPveStageInfoDataByID(data.stage_id);
                stage.pveStageListData = null;
                stage.pvpStageListData = data;
                stage.outcomeStartTime = (int)ZensaRix.Time.Clock.GetInstance().GetRealtimeSinceStartup();
                // AddPvpStage also hands this PvP row to the stage that this id unlocks, if one
                // was recorded.
                AddPvpStage(stage);

                //第一次添加时（恢复体力） ，  添加定时刷新
                int timerOut = 0;
                // The timer id is not kept, so this code never stops the timer.
                ZensaRix.Time.TimerFactory.GetInstance().CreateAndStart(1000 * 60, () =>
                {
                    IEventFactory.GetInstance().SendEvent(new Logic.Util.Event_PvpOutcomePeriod());
                },
                out timerOut, true, false);
            }

            // Raised for both new and updated stages, through the buffered factory's filtered
            // send.
            IBuferfEventFactory.GetInstance().SendEvent_WithFilter(new Logic.Util.Event_PvpStageDataChanged());
        }

        /// <summary>
        /// Stores the incoming object by reference and notifies through IEventFactory directly,
        /// where NetPvpstage uses the buffered factory's filtered send for the same event type.
        /// </summary>
        public void NetUpdatePvpCount(ZensaRix.NetWork.playerPvpCount ppc)
        {
            if (null == ppc)
            { return; }

            pvpRemainCount = ppc;

            Logic.Util.Event_PvpStageDataChanged pvpStageDataChanged = new Logic.Util.Event_PvpStageDataChanged();
            ZensaRix.Event.IEventFactory.GetInstance().SendEvent(pvpStageDataChanged);
        }

        /// <summary>
        /// A null list is ignored; otherwise each stage goes through the single-stage overload,
        /// raising one change event per stage.
        /// </summary>
        public void NetPvpstage(List<ZensaRix.NetWork.playerPvpStage> srcDatas)
        {
            if (null == srcDatas)
            { return; }
            for (int i = 0, maxi = srcDatas.Count; i < maxi; ++i)
            {
                NetPvpstage(srcDatas[i]);
            }
        }
        /// <summary>
        /// 添加竞技场默认数据
        /// </summary>
        private void AddPvpStage(StageListData data)
        {
            // Both loadMyLevels and NetPvpstage feed this, so whichever runs first for an id owns
            // the dictionary entry.
            int id = data.stageInfoData.id;
            // The first data for an id wins; later calls for the same id change nothing here.
            if (!myPvpStageDict.ContainsKey(id))
            {
                myPvpStageDict.Add(data.stageInfoData.id, data);
                //关卡解锁,将竞技场数据赋予解锁关卡
                if (unlockStagePvedict.ContainsKey(id))
                {
                    unlockStagePvedict[id].pvpStageListData = data.pvpStageListData;
                }
            }
        }

        /// <summary>
        /// Example: EBoxType value 2 builds the key with box index 1. A null result means no reward
        /// entry for that box.
        /// </summary>
        public MapRewardData GetRewardData(int mapId, EStageDifficulty diff, EBoxType boxType)
        {
            // boxType is stored zero-based, so the first EBoxType value maps to box index 0.
            int index = MapRewardData.GenMapBoxKey(mapId, (int)diff, (int)(boxType - 1));
            if (mapRewardDic.ContainsKey(index))
            {
                return mapRewardDic[index];
            }
            return null;
        }

        /// <summary>
        /// Each call rebuilds the whole set from the list; boxes absent from it are no longer
        /// known.
        /// </summary>
        public void UpdateMapRewardData(List<ZensaRix.NetWork.mapReward> rewards)
        {
            // The map is cleared before the empty check, so an empty or null list leaves no
            // rewards.
            mapRewardDic.Clear();
            if (null == rewards || 0 >= rewards.Count)
            {
                Logger.LogWarning(" no map reward data!");
                return;
            }
            MapRewardData data = null;
            for (int i = 0, maxi = rewards.Count; i < maxi; ++i)
            {
                // A new wrapper is made per reward, and its GetHashCode is used as the dictionary
                // key.
                data = new MapRewardData();
                data.reward = rewards[i];
                // Duplicate keys in one batch keep the first entry.
                if (!mapRewardDic.ContainsKey(data.GetHashCode()))
                {
                    mapRewardDic.Add(data.GetHashCode(), data);
                }
            }
        }

        /// <summary>
        /// Adds a single entry without clearing the others, unlike the list overload.
        /// </summary>
        public void UpdateMapRewardData(ZensaRix.NetWork.mapReward reward)
        {
            MapRewardData data = new MapRewardData();
            data.reward = reward;
            // Marks one box as collected; an existing entry stays and is not replaced.
            if (!mapRewardDic.ContainsKey(data.GetHashCode()))
            {
                mapRewardDic.Add(data.GetHashCode(), data);
            }
        }

        /// <summary>
        /// boxType is stored as given in boxIndex, while GetRewardData subtracts 1 from its
        /// EBoxType before building the lookup key.
        /// </summary>
        public void UpdateMapRewardData(int mapId, int diff, int boxType)
        {
            ZensaRix.NetWork.mapReward reward = new ZensaRix.NetWork.mapReward();
            reward.mapID = mapId;
            reward.difficult = diff;
            reward.boxIndex = boxType;
            UpdateMapRewardData(reward);
        }

        public void SetGuideId(int guidId)
        {
            // Guide ids below 2 raise a visible error box but are still stored, and the event
            // still fires.
            if (guidId < 2)
            {
                Logger.LogWarning("invalid guide_id[" + guidId + "]");
                MessageBox.Show("error! invalid guide id[" + guidId + "]", EMsgBoxType.eOkBtn);
            }
            userListData.guide_id = guidId;
            IEventFactory.GetInstance().SendEvent(new Logic.Util.Event_GuideEnd(guidId));
        }

        //更新玩家名字
        public void NetUpdate_PlayerName(string name)
        {
            // Only the name in userListData changes; no event is raised here.
            userListData.user_name = name;
        }
        /// <summary>
        /// NetUpdata_Meta resets this at the start of each call and sets it only on a counted
        /// level-up, so it reflects the latest meta message only.
        /// </summary>
        public bool hasLevelUp = false;
        public int heros_exp = 0;
        /// <summary>
        /// Copies name, status and shown card id; other user fields are left as they were.
        /// </summary>
        public void NetUpdate_PlayerInfo(ZensaRix.NetWork.playerInfo info)
        {
            userListData.user_name = info.player_name;
            userListData.self_status = info.self_status;
            userListData.show_card_id = info.show_id;
        }
        /// <summary>
        /// Copies a full meta snapshot in a fixed order: level and exp first so the level-up test
        /// still sees the old level, then energy, currencies, guide, VIP, arena coin and stamina,
        /// then the glory coin and Event_MetaDataChanged, and only after that the level-up event,
        /// unlock collection and stage generation.
        /// </summary>
        public void NetUpdata_Meta(ZensaRix.NetWork.playerMeta meta, bool levelup_event = true)
        {
            if (null == userListData)
            {
                return;
            }
            {
                // Reset before the comparison so a call without a level-up clears the flag left by
                // an earlier call.
                hasLevelUp = false;
                userListData.hero_exp = meta.hero_exp;
                // A level-up counts only when the old level is non-zero and levelup_event is set;
                // the entry's meta passes false, so the first meta after login never fires
                // level-up events. cur_level keeps the old level for the feature loop below.
                if (meta.level > userListData.level && userListData.level != 0 && levelup_event)
                {
                    hasLevelUp = true;
                    cur_level = userListData.level;
                }
                userListData.level = meta.level;
                userListData.exp = meta.exp;
                userListData.energy = meta.energy;
                // The energy timer restarts on every meta update.
                PowerTime.GetInstance().StartPowerTimer(meta.energyRecoveryTime, false);

                // Gold and diamond are overwritten with the server totals, not added to.
                userListData.gold = meta.gold;
                userListData.diamond = meta.diamond;
                // Unlike SetGuideId, storing the guide id here raises no Event_GuideEnd.
                if (meta.guide_id < 2)
                {
                    Logger.LogWarning("invalid guide_id[" + meta.guide_id + "]");
                    MessageBox.Show("error! invalid guide id[" + meta.guide_id + "]", EMsgBoxType.eOkBtn);

                }
                userListData.guide_id = meta.guide_id;
                // The old VIP level is saved so the reload below runs only on a change.
                int oldVip = userListData.vip;
                userListData.vip = meta.vip;
                // VIP config is reloaded only when the VIP level actually changes.
                if (userListData.vip != oldVip)
                {
                  VIPData.GetInstance().UpdateVipData(); // update vip configuration
                }
                userListData.arena_money = meta.arenaCoin;
                // A positive stamina recovery time starts the rob countdown; zero or below stops
                // it.
                Roblist.timeLength = meta.staminaRecoveryTime;//间隔时间
                if (0 < meta.staminaRecoveryTime)
                {
                    Roblist.StarMarquee();
                }
                else
                {
                    Roblist.StopTime();
                }
                userListData.stamina = meta.stamina;

                // The glory coin is stored through GameActInstance rather than in userListData.
                GameActInstance.UpdateGloryIcon(meta.gloryMoney);
                IBuferfEventFactory.GetInstance().SendEvent_WithFilter(new Logic.Util.Event_MetaDataChanged());

                if (hasLevelUp)
                {
                    if (levelup_event)
                    {
                        Logic.Util.Event_PlayerLevelUp levelup = new Logic.Util.Event_PlayerLevelUp();
                        levelup.level = meta.level;
                        IBuferfEventFactory.GetInstance().SendEvent_WithFilter(levelup);          // 玩家升级
                        // Collects unlocks for each level gained. Example: going from 5 to 7
                        // collects the features of levels 6 and 7.
                        for (int i = cur_level + 1; i <= userListData.level; i++)
                        {
                            Formula_cs.GetNewFeatures(i, ref NEW_FEATURE_LIST);
                        }
                    }

                    // Runs even when levelup_event is false, but hasLevelUp can only be true when
                    // levelup_event was set.
                    GenNewPveStage();

                    // Looked up with category 2 and the new level; an empty id means no
                    // achievement for that level.
                    string googleachievementsId = Formula_cs.GetGoogleAchievementsId(2, meta.level);
                    if (googleachievementsId != string.Empty)
                        GoogleManager.Instance.UnlockAchievement(googleachievementsId);
                }
            }
        }
        /// <summary>
        /// Returns the id of the last card message, or 1 before any arrives.
        /// </summary>
        public int GetLastCardID()
        {
            return LAST_CARD_ID;
        }
        public void NetUpdata_Card(ZensaRix.NetWork.playerCard card)
        {

            // LAST_CARD_ID follows the most recent card message, whether it was an update or an
            // insert.
            LAST_CARD_ID = card.id;
            // A known card is edited in place and its derived properties recalculated; an unknown
            // card is built as a row and added through AddRoleData, which also creates its
            // equipment package.
            if (roleDatasDic.ContainsKey(card.id))
            {
                RoleData data = roleDatasDic[card.id];
                data.cardListData.card_id = card.card_id;
                data.cardListData.quality = card.quality;
                data.cardListData.grade = card.grade;
                data.cardListData.hero_id = card.hero_id;
                data.cardListData.level = card.level;
                data.cardListData.hero_exp = card.exp;
                data.cardListData.soul_num = card.soul_num;
                data.cardListData.has_card = card.has_card;
                data.cardListData.id = card.id;
                // Star is always reset to 1 whatever the server holds.
                data.cardListData.star = 1;

                data.cardListData.skill1_level = card.sl1;
                data.cardListData.skill2_level = card.sl2;
                data.cardListData.skill3_level = card.sl3;
                data.cardListData.skill4_level = card.sl4;
                data.cardListData.skill5_level = card.sl5;
                // Recomputes the card's derived values after the copied fields change, so it must
                // come after all the assignments above.
                Formula_cs.FreshCardListResultProperty(ref data.cardListData);
            }
            else
            {
                card_list.card_list_data data = new card_list.card_list_data();
                data.card_id = card.card_id;
                data.id = card.id;
                data.quality = card.quality;
                data.grade = card.grade;
                data.hero_id = card.hero_id;
                data.level = card.level;
                data.hero_exp = card.exp;
                data.soul_num = card.soul_num;
                data.has_card = card.has_card;
                data.star = 1;
                data.skill1_level = card.sl1;
                data.skill2_level = card.sl2;
                data.skill3_level = card.sl3;
                data.skill4_level = card.sl4;
                data.skill5_level = card.sl5;
                AddRoleData(data);
            }
            // Checked on every card message, using the current hero count as the value.
            string googleachievementsId = Formula_cs.GetGoogleAchievementsId(3, Formula_cs.GetHeroNum());
            GoogleManager.Instance.UnlockAchievement(googleachievementsId);

            // The event carries the card's instance id in its hero_id field.
            Logic.Util.Event_UpdateCard event_card = new Logic.Util.Event_UpdateCard();
            event_card.hero_id = card.id;
            IEventFactory.GetInstance().SendEvent(event_card);
        }




        /// <summary>
        /// Overwrites the five drop fields together; nothing else is cleared.
        /// </summary>
        public void UpdataDropInfo(bool isDrop, int stageId, int mapId, int posId, EStageDifficulty diff)
        {
            dropInfodata.ishow = isDrop;
            dropInfodata.pveStageId = stageId;
            dropInfodata.pveMapId = mapId;
            dropInfodata.pvePosId = posId;
            dropInfodata.diff = diff;
        }

        /// <summary>
        /// Unlike NetUpdataPveStageStart, stars here are overwritten with the server value and can
        /// go down.
        /// </summary>
        public void NetUpdata_PveStage(ZensaRix.NetWork.playerPveStage data)
        {
            if (null == data)
            { return; }
            if (myPveStages.ContainsKey(data.id))
            {
                // The star count is read before it is overwritten, so NeedGenNewPveStage can tell
                // a first clear from a replay.
                int lastPveStar = myPveStages[data.id].pveStageListData.star;

                myPveStages[data.id].pveStageListData.map_id = Formula_cs.GetStageMapID(data.id);
                myPveStages[data.id].pveStageListData.end2 = data.end2;
                myPveStages[data.id].pveStageListData.times = data.times;
                myPveStages[data.id].pveStageListData.star = data.stars;
                myPveStages[data.id].pveStageListData.reset = data.reset;
                myPveStages[data.id].pveStageListData.resetcost = data.resetCost;

                // Difficulty comes from the held progress row, not from the message.
                NeedGenNewPveStage(lastPveStar, myPveStages[data.id].pveStageListData.star, data.id, myPveStages[data.id].pveStageListData.difficulty);
            }
            else
            {
                Logger.Assert(false, "LocalUserData.myPveStages not! Stage_ID");
            }
        }

        /// <summary>
        /// Example: stars going from 0 to 3 run the unlock path; 2 to 3 or 0 to 0 do nothing.
        /// </summary>
        public void NeedGenNewPveStage(int lastPveStar, int curPveStar, int stage_id, int difficult)
        {
            // Fires only on a first clear, when stars go from 0 to above 0. Replays with better
            // stars do not unlock anything.
            if (0 == lastPveStar && lastPveStar < curPveStar)
            {
                // Only difficulty 1 clears raise Event_LevelClear and the achievement.
                if (difficult == 1)
                {
                    Logic.Util.Event_LevelClear lcEvent = new Logic.Util.Event_LevelClear();
                    lcEvent.stageId = stage_id;
                    IEventFactory.GetInstance().SendEvent(lcEvent);

                    string googleachievementsId = Formula_cs.GetGoogleAchievementsId(4, stage_id);
                    GoogleManager.Instance.UnlockAchievement(googleachievementsId);
                }

                // New features are looked up by stage id here, whereas NetUpdata_Meta looks them
                // up by level.
                Formula_cs.GetNewFeatures(stage_id, ref NEW_FEATURE_LIST);

                GenNewPveStage();
            }
        }
        /// <summary>
        /// 初始化单例
        /// </summary>
        public static LocalUserData GetInstance()
        {
            // Lazy singleton; after Clear a new call builds a fresh instance and reruns init.
            if (instance == null)
            {
                instance = new LocalUserData();
                // init runs right after construction, so curFormationtype is set before any caller
                // sees the instance.
                instance.init();
            }
            return instance;
        }

        /// <summary>
        /// Always returns true.
        /// </summary>
        public bool init()
        {
            curFormationtype = FormationType.ePveAct;
            // Called only for its effect of creating the StageStorage singleton; the result is not
            // kept.
            StageStorage.GetInstance();

            return true;
        }

        /// <summary>
        /// The same as Clear: the state is torn down and the instance dropped.
        /// </summary>
        public void Shutdown()
        {
            Clear();
        }

        /// <summary>
        /// 清空玩家单例
        /// </summary>
        public void Clear()
        {
            ClearCurUserInfo();
            // Dropping the instance means the next GetInstance starts from empty collections.
            instance = null;
        }
        public void ClearCurUserInfo()
        {
            // Resets the formation and shuts down the related singletons. This object's own
            // collections are left as they are; Clear discards them by dropping the instance.
            curFormationtype = FormationType.ePveAct;

            // The related singletons are shut down one after another; this class keeps its own
            // references, such as mPlayerPackageData and gameNoticeData, as they are.
            SocialData.Get().ShutDown();
            PlayerPackageData.GetInstance().ShutDown();
            SweepInfoData.GetInstance().ShutDown();
            Scene.IGameMapFactory.ShutDown();
            IndulgeFactory.GetInstance().ShutDown();
            GameNoticeData.GetInstance().ShutDown();
            MarqueeData.GetInstance().Shutdown();
            VIPData.GetInstance().ShutDown();
            TalkData.GetInstance().ShutDown();
            ResetPVPCount.GetInstance().ShutDown();
            RouletteData.GetInstance().ShutDown();
            WelfareAwardData.Inst().ShutDown();

            // stageUser returns to 0 with the rest of the per-login reset.
            stageUser = 0;
        }

        /// <summary>
        /// Login moves eLoginStart, then eLoginAlready, then eEntryStart and eEntryAlready; each
        /// method sets one state with no checks on the previous one.
        /// </summary>
        public void LoginStart()
        {
            eUserLoginState = ELoginState.eLoginStart;
        }
        public void LoginSucceed()
        {
            eUserLoginState = ELoginState.eLoginAlready;
        }
        public void EntryStart()
        {
            eUserLoginState = ELoginState.eEntryStart;
        }
        public void EntrySucceed()
        {
            eUserLoginState = ELoginState.eEntryAlready;
        }

        /// <summary>
        /// Logging out runs the same cleanup as ClearCurUserInfo but keeps this instance and its
        /// collections, unlike Clear.
        /// </summary>
        public void UserLogOut()
        {
            eUserLoginState = ELoginState.eWaiting;
            ClearCurUserInfo();
        }

        /// <summary>
        /// datas must not be null; each card becomes a row with star fixed at 1 before going
        /// through the row overload.
        /// </summary>
        public void AddRoleData(List<ZensaRix.NetWork.playerCard> datas)
        {
            ZensaRix.NetWork.playerCard item = null;
            card_list.card_list_data data = null;
            // item and data are reused per iteration, but a new row object is created each time,
            // so no two roles share a row.
            for (int i = 0, maxi = datas.Count; i < maxi; i++)
            {
                item = datas[i];
                data = new card_list.card_list_data();
                data.card_id = item.card_id;
                data.id = item.id;
                data.quality = item.quality;
                data.grade = item.grade;
                data.hero_id = item.hero_id;
                data.level = item.level;
                data.hero_exp = item.exp;
                data.soul_num = item.soul_num;
                data.has_card = item.has_card;
                data.star = 1;

                data.skill1_level = item.sl1;
                data.skill2_level = item.sl2;
                data.skill3_level = item.sl3;
                data.skill4_level = item.sl4;
                data.skill5_level = item.sl5;
                AddRoleData(data);
            }
            // Sorting runs once after the whole batch, using the current sortType.
            Formula_cs.SortRoleDatas(GetInstance().sortType);

        }

        /// <summary>
        /// The role is built from the row by Formula_cs.GetRoleData and added to both role
        /// containers.
        /// </summary>
        public void AddRoleData(card_list.card_list_data data)
        {

            // An existing id is logged and left unchanged. A new id also gets an equipment package
            // for that card id.
            if (!roleDatasDic.ContainsKey(data.id))
            {
                RoleData roleData = Formula_cs.GetRoleData(data);
                roleDatas.Add(roleData);
                roleDatasDic.Add(data.id, roleData);


                //创建新装备
                GetInstance().mPlayerPackageData.CreateEquipmentPackage(data.id);
            }
            else
            {
                Logger.LogWarning("AddRoleData  id contains " + data.id);
            }
        }
        /// <summary>
        /// Takes a ready RoleData, so nothing is recalculated; the equipment package is created
        /// after both containers are updated.
        /// </summary>
        public void AddRoleData(RoleData data)
        {

            roleDatas.Add(data);
            // This overload has no duplicate check; an id already present throws from
            // Dictionary.Add.
            roleDatasDic.Add(data.cardListData.id, data);

            //创建新装备
            GetInstance().mPlayerPackageData.CreateEquipmentPackage(data.cardListData.id);
        }
        /// <summary>
        /// The list is cleared first, so an empty argument leaves no records; a null argument
        /// throws after the clear.
        /// </summary>
        public void RefArenaRecor(List<ZensaRix.NetWork.arenaHistory> recorData)
        {
            arenaRecorlist.Clear();
            for (int i = 0; i < recorData.Count; i++)
            {
                ChallengeRecordData cr = new ChallengeRecordData();
                cr.arenahistory = recorData[i];
                arenaRecorlist.Add(cr);
            }
        }

        /// <summary>
        /// Other shop types leave nextRefresh unchanged.
        /// </summary>
        public void ShopNextRef(int time, int type)
        {
            if (type == 1)
            {
                nextRefresh = time;
            }
        }

        /// <summary>
        /// A null or empty list changes nothing, so existing prices stay.
        /// </summary>
        public void UpdateShopRefreshPrice(List<ZensaRix.NetWork.cellMap> cellList)
        {
            if (null == cellList || 0 >= cellList.Count)
            {
                return;
            }
            for (int i = 0, maxi = cellList.Count; i < maxi; ++i)
            {
                UpdateShopRefreshPrice(cellList[i]);
            }
        }

        /// <summary>
        /// Linear scan by id; only the first matching cell is replaced.
        /// </summary>
        public void UpdateShopRefreshPrice(ZensaRix.NetWork.cellMap cell)
        {
            bool isContain = false;
            for (int i = 0, maxi = ShopRefreshPrice.Count; i < maxi; ++i)
            {
                // Upsert by cell id: a match is replaced in place, otherwise the cell is appended.
                if (ShopRefreshPrice[i].id == cell.id)
                {
                    ShopRefreshPrice[i] = cell;
                    isContain = true;
                    break;
                }
            }
            if (!isContain)
            {
                ShopRefreshPrice.Add(cell);
            }
        }

        public void RefArenaShop(List<ZensaRix.NetWork.shopList> listdata, int shoptype, int nextRef)
        {

            // Example: for shop type 1 with items at pos 2, 5 and 2, the stored map becomes {2:
            // third item, 5: second item}, replacing the previous type-1 map, and nextRefresh is
            // set once per item to the same value.
            Dictionary<int, ArenaShopData> temp = new Dictionary<int, ArenaShopData>();
            for (int i = 0; i < listdata.Count; i++)
            {
                ArenaShopData arenashop = new ArenaShopData();
                arenashop.shoplist = listdata[i];

                // Only shop type 1 stores the next refresh time.
                ShopNextRef(nextRef, shoptype);
                // Each call builds a fresh slot map and replaces the whole entry for shoptype; a
                // later item at the same pos overwrites an earlier one. An empty list leaves the
                // existing entry untouched.
                if (!arenshop.ContainsKey(shoptype))
                {
                    if (!temp.ContainsKey(listdata[i].pos))
                    {
                        temp.Add(listdata[i].pos, arenashop);
                    }
                    else
                    {
                        temp[listdata[i].pos] = arenashop;
                    }
                    arenshop.Add(shoptype, temp);
                }
                else
                {
                    if (!temp.ContainsKey(listdata[i].pos))
                    {
                        temp.Add(listdata[i].pos, arenashop);
                    }
                    else
                    {
                        temp[listdata[i].pos] = arenashop;
                    }
                    arenshop[shoptype] = temp;
                }
            }
        }
        /// <summary>
        /// The server lists are stored by reference with no copying or null checks.
        /// </summary>
        public void RefRobArenaTarget(List<ZensaRix.NetWork.playerForm> pform, List<ZensaRix.NetWork.playerCard> pcard, ZensaRix.NetWork.playerBuilding pbuilding, List<ZensaRix.NetWork.formInfo> pnpcinfo)
        {
            robArena.form = pform;
            robArena.card = pcard;
            robArena.building = pbuilding;
            robArena.npcinfo = pnpcinfo;
        }
        /// <summary>
        /// Example: formation card ids [7, 9] and cards with ids [9, 7, 4] give cards [7, 9]; card
        /// 4 is dropped.
        /// </summary>
        public void SetRankInfo(ZensaRix.NetWork.playerArenaRank par)
        {
            List<ZensaRix.NetWork.playerCard> ret = new List<ZensaRix.NetWork.playerCard>();
            // Keeps only the cards used by the formation, in formation order. A card in two slots
            // is added twice.
            for (int i = 0, maxi = par.form.Count; i < maxi; ++i)
            {
                for (int j = 0, maxj = par.cards.Count; j < maxj; ++j)
                {
                    if (par.form[i].card_id == par.cards[j].id)
                    {
                        ret.Add(par.cards[j]);
                    }
                }
            }

            rankInfo = par;
            rankInfo.cards = ret;
        }

        /// <summary>
        /// Only the listed fields are copied into new rank objects; other fields of the incoming
        /// entries are not carried.
        /// </summary>
        public void RefreshArenaList(List<ZensaRix.NetWork.playerArenaRank> listData, int j)
        {
            // j == 1 rebuilds arenalist keyed by rank; any other value rebuilds ranklist in server
            // order.
            if (j == 1)
            {
                arenalist.Clear();
            }
            else
            {
                ranklist.Clear();
            }
            // Example with j == 1 and ranks "3", "1", "2": arenalist ends with keys 1, 2, 3 in
            // that order.
            for (int i = 0; i < listData.Count; i++)
            {
                ArenaListRe listInf = new ArenaListRe();
                listInf.m_playerArenaRank = new ZensaRix.NetWork.playerArenaRank();
                listInf.m_playerArenaRank.npcForms = listData[i].npcForms;
                listInf.m_playerArenaRank.building = listData[i].building;
                listInf.m_playerArenaRank.cards = listData[i].cards;
                listInf.m_playerArenaRank.form = listData[i].form;
                listInf.m_playerArenaRank.playerID = listData[i].playerID;
                listInf.m_playerArenaRank.playerName = listData[i].playerName;
                listInf.m_playerArenaRank.level = listData[i].level;
                listInf.m_playerArenaRank.mr = listData[i].mr;
                listInf.m_playerArenaRank.rank = listData[i].rank;
                listInf.m_playerArenaRank.force = listData[i].force;
                listInf.m_playerArenaRank.show_card_id = listData[i].show_card_id;
                listInf.m_playerArenaRank.eqptsBuf = listData[i].eqptsBuf;
                listInf.m_playerArenaRank.vip = listData[i].vip;
                if (j == 1)
                {
                    // rank is a string and must parse as an int, otherwise int.Parse throws. A
                    // duplicate rank asserts and the later entry wins.
                    if (arenalist.ContainsKey(int.Parse(listInf.m_playerArenaRank.rank)))
                    {
                        Logger.Assert(false, "arenglist----! duplicate rank");
                        arenalist[int.Parse(listInf.m_playerArenaRank.rank)] = listInf;
                    }
                    else
                    {
                        arenalist.Add(int.Parse(listInf.m_playerArenaRank.rank), listInf);
                    }
                }
                else
                {
                    ranklist.Add(listInf);
                }

            }

        }
        /// <summary>
        /// Roblist.success and Roblist.show take the caller's lists by reference.
        /// </summary>
        public void RefRobArenaList(List<ZensaRix.NetWork.playerShowInfo> listData, List<int> successChance)
        {
            if (null == Roblist.show)
            {
                Roblist.show = new List<ZensaRix.NetWork.playerShowInfo>();
            }
            Roblist.show.Clear();
            Roblist.success = successChance;//successChance数组   序号从0开始，数为玩家序号 +1  如果为0   纯属个人  客户端数据处理而已
            // The cleared list is then replaced by the incoming reference, so Roblist.show points
            // at the caller's list.
            Roblist.show = listData;
        }
        /// <summary>
        /// Example: holding 3 of a rune, append true with 2 gives 5, and append false gives 2. A
        /// new id stores the given row object itself along with its rune info.
        /// </summary>
        public void AddRuneListData(rune_list.rune_list_data data, bool append = true)
        {
            if (!runeListDatasDic.ContainsKey(data.id))
            {
                RuneListData runeListData = new RuneListData();
                runeListDatasDic.Add(data.id, runeListData);
                runeListData.runeListData = data;
                runeListData.runeInfoData = Formula_cs.GetRuneInfo(data.id);
            }
            else
            {
                RuneListData runeListData = runeListDatasDic[data.id];
                // append adds to the held count; otherwise the count is overwritten. The list
                // overload always appends.
                if (append)
                {
                    runeListData.runeListData.num += data.num;
                }
                else
                {
                    runeListData.runeListData.num = data.num;
                }
            }
        }
        /// <summary>
        /// Wraps the server rune as a row so both paths share the same count rules.
        /// </summary>
        public void AddRuneListData(ZensaRix.NetWork.playerRune data, bool append = true)
        {
            rune_list.rune_list_data newData = new rune_list.rune_list_data();
            newData.id = data.id;
            newData.num = data.num;
            AddRuneListData(newData, append);
        }
        /// <summary>
        /// Uses the default append, so a repeated rune id in one batch adds up.
        /// </summary>
        public void AddRuneListData(List<ZensaRix.NetWork.playerRune> datas)
        {
            for (int i = 0, maxi = datas.Count; i < maxi; i++)
            {
                AddRuneListData(datas[i]);
            }
        }
        /// <summary>
        /// Example: form_id 2, idx 4 replaces any slot 4 in form 2. The slot's card is resolved
        /// through Formula_cs.GetCardListById when the slot is added, not when it is read.
        /// </summary>
        public void AddFormData(form_list.form_list_data data)
        {
            int formId = data.form_id;
            FormListData formListData = new FormListData();
            if (formDatasDic.ContainsKey(formId))
            {
                // Writing the same form id and slot again replaces that slot.
                if (formDatasDic[formId].ContainsKey(data.idx))
                {
                    formDatasDic[formId].Remove(data.idx);
                }
                formDatasDic[formId].Add(data.idx, formListData);
            }
            else
            {
                formDatasDic.Add(formId, new Dictionary<int, FormListData>());
                formDatasDic[formId].Add(data.idx, formListData);
            }
            formListData.formListData = data;
            // This runs after the slot is already in the dictionary; the object is filled in
            // place, so the stored entry gets these values.
            formListData.cardListData = Formula_cs.GetCardListById(data.card_id);
        }


        public void AddBuildingData(building_list.building_list_data data)
        {
        }
        /// <summary>
        /// Builds a building row under PLAYER_BUILDING_ID from the server fields and hands it to
        /// the row overload.
        /// </summary>
        public void AddBuildingData(ZensaRix.NetWork.playerBuilding pb)
        {

            building_list.building_list_data data = new building_list.building_list_data();

            data.id = LocalUserData.PLAYER_BUILDING_ID;
            data.kind = pb.kind;
            data.level = pb.level;
            data.attack = pb.attack;
            data.health = pb.health;
            data.defense = pb.defense;
            data.exp = pb.exp;
            AddBuildingData(data);

        }


        /// <summary>
        /// The same row object is shared by the list and the dictionary entry.
        /// </summary>
        public void AddCardData(card_list.card_list_data data)
        {
            CardListData cardListData = new CardListData();
            cardListData.cardListData = data;
            cardLists.Add(cardListData);
            cardListsDic.Add(cardListData.cardListData.id, cardListData);
        }

        public void AddPveFormData_Info(pve_form_info.pve_form_info_data data)
        {
            AddPveFormData(Formula_cs.GetPveFormListByPveFormInfo(data));
        }

        public void AddPveFormData_IniForm(ini_form_info.ini_form_info_data data)
        {
            AddPveFormData(Formula_cs.GetPveFormListByIniFormInfo(data));
        }

        /// <summary>
        /// Rows for a level are appended, never deduplicated; UpDataFormData clears everything
        /// before rebuilding level 0.
        /// </summary>
        public void AddPveFormData(pve_form_list.pve_form_list_data data)
        {
            int levelId = data.level_id;
            PveFormInfoData pveFormInfoData = null;
            if (pveFormDatasDic.ContainsKey(levelId))
            {
                pveFormInfoData = new PveFormInfoData();
                pveFormDatasDic[levelId].Add(pveFormInfoData);
            }
            else
            {
                pveFormInfoData = new PveFormInfoData();
                pveFormDatasDic.Add(levelId, new List<PveFormInfoData>());
                pveFormDatasDic[levelId].Add(pveFormInfoData);
            }
            pveFormInfoData.pveFormInfoData = data;
            pveFormInfoData.heroInfo = Formula_cs.GetRoleInfo(data.hero_id);
            pveFormInfoData.armyInfo = Formula_cs.GetRoleInfo(data.army_id);

            // Heroes with role_type 2 are forced to team_type 3. The data object is already
            // stored, so the stored entry sees the change.
            if (pveFormInfoData.heroInfo != null && pveFormInfoData.heroInfo.role_type == 2)
            {
                data.team_type = (int)ETeamType.eBuilding;
            }
        }
        /// <summary>
        /// 添加竞技场敌方数据
        /// </summary>
        public void NetPvpRoleDta(List<ZensaRix.NetWork.playerCard> datas)
        {
            // A null list logs a warning and adds nothing.
            if (null == datas)
            {
                Logger.LogWarning(" NetPvpRoleDta playerCard datas is null! ");
                return;
            }
            foreach (var data in datas)
            {
                pvp_card_list.pvp_card_list_data pvpData = new pvp_card_list.pvp_card_list_data();
                pvpData.id = data.id;
                pvpData.card_id = data.card_id;
                pvpData.level = data.level;
                pvpData.quality = data.quality;
                pvpData.grade = data.grade;
                pvpData.star = 1;
                pvpData.hero_id = data.hero_id;
                pvpData.skill_lv1 = data.sl1;
                pvpData.skill_lv2 = data.sl2;
                pvpData.skill_lv3 = data.sl3;
                pvpData.skill_lv4 = data.sl4;
                pvpData.skill_lv5 = data.sl5;

                AddPvpRoleData(pvpData);
            }
        }
        /// <summary>
        /// A null conversion result is dropped quietly.
        /// </summary>
        public void AddPvpRoleData(pvp_card_list.pvp_card_list_data aData)
        {
            PvpRoleData data = Formula_cs.GetPvpRoleDataByPvpCardList(aData);

            if (data != null)
            {
                // The first data for a card id wins.
                if (!pvpRoleDatasDic.ContainsKey(aData.id))
                {
                    pvpRoleDatasDic.Add(aData.id, data);
                }
            }
        }

        /// <summary>
        /// An existing player building is edited field by field; otherwise the server data goes
        /// through AddBuildingData.
        /// </summary>
        public void NetUpdateBuildingData(ZensaRix.NetWork.playerBuilding data)
        {
            if (buildingDatasDic.ContainsKey(LocalUserData.PLAYER_BUILDING_ID))
            {
                buildingDatasDic[LocalUserData.PLAYER_BUILDING_ID].buildingListData.kind = data.kind;
                buildingDatasDic[LocalUserData.PLAYER_BUILDING_ID].buildingListData.level = data.level;
                buildingDatasDic[LocalUserData.PLAYER_BUILDING_ID].buildingListData.attack = data.attack;
                buildingDatasDic[LocalUserData.PLAYER_BUILDING_ID].buildingListData.health = data.health;
                buildingDatasDic[LocalUserData.PLAYER_BUILDING_ID].buildingListData.defense = data.defense;
                buildingDatasDic[LocalUserData.PLAYER_BUILDING_ID].buildingListData.exp = data.exp;
            }
            else
            {
                AddBuildingData(data);
            }

            // Logged on every push, whichever branch ran.
            Logger.LogWarning("Building.push.leve :" + data.level);
        }

        /// <summary>
        /// Each server slot is converted and goes through AddFormData, so slots with the same form
        /// id and index replace earlier ones; a null list throws.
        /// </summary>
        public void NetUpdatePlayerForm(List<ZensaRix.NetWork.playerForm> datas)
        {
            foreach (var data in datas)
            {
                form_list.form_list_data aData = Formula_cs.GetFormListByPlayerForm(data);
                AddFormData(aData);
            }
        }

        /// <summary>
        /// Slots are appended with skill_order -1; call ClearPvpInfo first to replace an opponent's
        /// formation rather than add to it.
        /// </summary>
        public void NetPvpFormData(List<ZensaRix.NetWork.playerForm> datas)
        {
            if (null == datas)
            {
                Logger.LogWarning(" NetPvpFormData playerForm datas is null! ");
                return;
            }
            foreach (var data in datas)
            {
                pvp_form_list.pvp_form_list_data pvpData = new pvp_form_list.pvp_form_list_data();
                pvpData.form_id = data.form_id;
                pvpData.card_id = data.card_id;
                pvpData.pos_x = data.pos_x;
                pvpData.pos_z = data.pos_z;
                pvpData.skill_order = -1;
                AddPvpFormData(pvpData);
            }
        }
        /// <summary>
        /// Fetched from GameNoticeData on first notice update and reused afterwards.
        /// </summary>
        private GameNoticeData gameNoticeData = null;
        public void NetUpdateSysNotice(List<ZensaRix.NetWork.notice> listNotice)
        {
            if (null == gameNoticeData)
            {
                gameNoticeData = GameNoticeData.GetInstance();
            }
            gameNoticeData.NetUpdate(listNotice);
        }




        /// <summary>
        /// Clears only the opponent's formation, roles and building; PvP stages and history are
        /// kept.
        /// </summary>
        public void ClearPvpInfo()
        {
            pvpFormDatasDic.Clear();
            pvpRoleDatasDic.Clear();
            pvpBuildingDatasDic.Clear();
        }
        /// <summary>
        /// A null conversion result is dropped; otherwise the slot is appended under its form id.
        /// </summary>
        public void AddPvpFormData(pvp_form_list.pvp_form_list_data aData)
        {
            PvpFormListData data = Formula_cs.GetFormListDataByPvpFormList(aData);
            if (data != null)
            {
                if (pvpFormDatasDic.ContainsKey(aData.form_id))
                {
                    pvpFormDatasDic[aData.form_id].Add(data);
                }
                else
                {
                    List<PvpFormListData> tempList = new List<PvpFormListData>();
                    tempList.Add(data);
                    pvpFormDatasDic.Add(aData.form_id, tempList);
                }
            }
        }

        /// <summary>
        /// Builds a PvP building row under PLAYER_BUILDING_ID and hands it to AddPvpBuildingData,
        /// which replaces any building held.
        /// </summary>
        public void NewPvpBuilding(ZensaRix.NetWork.playerBuilding data)
        {
            pvp_building_list.pvp_building_list_data data1 = new pvp_building_list.pvp_building_list_data();
            data1.id = LocalUserData.PLAYER_BUILDING_ID ;
            data1.kind = data.kind;
            data1.level = data.level;
            data1.attack = data.attack;
            data1.health = data.health;
            data1.defense = data.defense;
            AddPvpBuildingData(data1);
        }

        public void AddPvpBuildingData(pvp_building_list.pvp_building_list_data aData)
        {

            // Cleared first, so only one PvP building is ever held.
            pvpBuildingDatasDic.Clear();


            // The conversion happens after the clear, so a null result leaves no PvP building at
            // all.
            PvpBuildingData data = Formula_cs.GetBuildingDataByPvpBuildingList(aData);

            if (data != null)
            {
                if (!pvpBuildingDatasDic.ContainsKey(aData.id))
                {
                    pvpBuildingDatasDic.Add(aData.id, data);
                }
            }
        }
        /// <summary>
        /// 编队回包
        /// </summary>
        public void UpDataFormData(System.Collections.Generic.List<ZensaRix.NetWork.formInfo> datas)
        {
            // Rebuilds the enemy line-up under level id 0, which is where
            // GetResNameOfRolesInBattle reads it.
            pveFormDatasDic.Clear();
            // Each server entry becomes a level-0 row with skill_order -1; AddPveFormData may
            // still change its team type.
            foreach (var item in datas)
            {
                pve_form_list.pve_form_list_data aData = new pve_form_list.pve_form_list_data();

                aData.level_id = 0;
                // Every row starts as a hero; AddPveFormData switches heroes with role_type 2 to
                // building.
                aData.team_type = (int)ETeamType.eHero;
                aData.member_num = 0;
                aData.pos_x = item.pos_x;
                aData.pos_z = item.pos_z;
                aData.card_id = item.card_id;
                aData.suits = item.suits;
                aData.num = item.num;
                aData.level = item.level;
                aData.quality = item.quality;
                aData.grade = item.grade;
                aData.hero_id = item.hero_id;
                aData.status = item.status;
                aData.wave = item.wave;
                aData.skill_order = -1;
                aData.show_type = item.show_type;
                AddPveFormData(aData);
            }
        }

        public void RemoveRoleData(int id)
        {
        }

        /// <summary>
        /// Clears stage, role, skill, card, form and building containers, but leaves army cards,
        /// missions, PvP roles and PvP forms.
        /// </summary>
        public void ClearDynamicData()
        {
            totalStageDict.Clear();
            myPveStages.Clear();
            roleDatas.Clear();
            roleDatasDic.Clear();
            skillLists.Clear();
            skillListDic.Clear();
            cardLists.Clear();
            cardListsDic.Clear();
            pveFormDatasDic.Clear();
            buildingDatasDic.Clear();
            formDatasDic.Clear();

            myPvpStageDict.Clear();
            unlockStagePvedict.Clear();
        }

        /// <summary>
        /// Rebuilds the containers from local data tables; ClearDynamicData runs first so table
        /// rows are not added on top of server data.
        /// </summary>
        public void LoadDataForStandAlone()
        {
            ClearDynamicData();

            foreach (var data in card_list.dataMap.Values)               // 启动时从数据表中读取英雄
            {
                AddRoleData(data);
            }
            foreach (var data in building_list.dataMap.Values)
            {
                AddBuildingData(data);
            }
            foreach (var data in skill_list.dataMap.Values)
            {
                AddSkillData(data);
            }
            // The card table is read twice: the pass above makes roles with equipment packages,
            // this pass fills the card containers.
            foreach (var data in card_list.dataMap.Values)
            {
                AddCardData(data);
            }
            foreach (var data in form_list.dataMap.Values)
            {
                AddFormData(data);
            }
            foreach (var data in pve_form_info.dataMap.Values)
            {
                AddPveFormData_Info(data);
            }



            // Stages load after forms and roles. The standalone army list replaces whatever army
            // cards were held.
            loadMyLevels();//加载关卡
            armyCardDatasDic.Clear();
            foreach (var item in army_list.dataMap.Values)
            {
                SoldierCardData armyCardData = new SoldierCardData();
                armyCardData.id = item.id;
                armyCardData.num = item.num;
                armyCardDatasDic.Add(armyCardData.id, armyCardData);
            }

            // PvP roles, buildings and forms load last from their tables, and are not cleared
            // first.
            LoadPvpInfo();

        }

        /// <summary>
        /// Resets the user to a fixed standalone profile. It clears role, skill, card, form,
        /// building, PvP and unlock data but not myPveStages, the per-map container or
        /// myPvpStageDict.
        /// </summary>
        public void loadCacheByDB()
        {
                roleDatas.Clear();
                roleDatasDic.Clear();
                skillLists.Clear();
                skillListDic.Clear();
                cardLists.Clear();
                cardListsDic.Clear();
                pveFormDatasDic.Clear();
                unlockStagePvedict.Clear();

                buildingDatasDic.Clear();
                formDatasDic.Clear();

                pvpRoleDatasDic.Clear();
                pvpFormDatasDic.Clear();
                pvpBuildingDatasDic.Clear();

                // A new user row replaces the old reference, so code holding the previous
                // userListData keeps the old values.
                userListData = new user_list.user_list_data();   // -----initialization

                userListData.id = LocalUserData.PLAYER_BUILDING_ID;
                userListData.user_name = "standalone";
                userListData.self_status = string.Empty;
                userListData.level = 1;
                userListData.exp = 0;
                userListData.energy = 100;
                userListData.stamina = 15;
                userListData.gold = 200000;
                userListData.diamond = 10000;
                userListData.arena_money = 1000;
                userListData.vip = 0;
                userListData.gacha_cnt = 5;
                userListData.gacha_credit = 1000;
                userListData.guide_id = 2;

                int i = 0;
                // SuitInfoArray has 4 rows, so a suit table with more than 4 rows throws
                // IndexOutOfRangeException.
                foreach (var item in suit_info.dataMap.Values)
                {
                    SuitInfoArray[i, 0] = item.dmg_factor1;
                    SuitInfoArray[i, 1] = item.dmg_factor2;
                    SuitInfoArray[i, 2] = item.dmg_factor3;
                    SuitInfoArray[i, 3] = item.dmg_factor4;
                    i += 1;
                }
                // Default legion positions come from the level-0 rows of the initial form table,
                // and every feature is then marked as already clicked.
                SetDefaultLegionPos();
                InitFirstClickFeature();
        }

        /// <summary>
        /// 获取兑换礼包是否开启（开发专用接口）
        /// </summary>
        public void NetUpdateIsExChangeGiftOpen(int isOpen)
        {
            // Server value 0 means open; any other value means closed.
            isExChangeGiftOpen = 0 == isOpen ? true : false;
        }

        /// <summary>
        /// Stores the reference as given; a null value is accepted.
        /// </summary>
        public void SetEnteyInfo(ZensaRix.NetWork.entryInfo info)
        {
            currEntryInfo = info;
        }

        /// <summary>
        /// A null config throws at the module read.
        /// </summary>
        public void SetGameConfig(ZensaRix.NetWork.gameConfig config)
        {
            currGameConfig = config;
            // A null module list keeps the previous feature flags.
            UpdateMainFeatrue(config.module);
            MarqueeData.GetInstance().StartMarquee();

            // The VIP row depends on VIPData's current state; when there is none, the shop limits
            // keep their previous values after the assert.
            ZensaRix.Db.vip_info.vip_info_data vipData = VIPData.GetInstance().GetCurrVipDataByVip();
            if (null != vipData)
            {
                good.maxResetPveStageCount = vipData.elite_count;
                good.buyTotalTimes = vipData.arena_count;
            }
            else
            {
                ZensaRix.Util.Logger.Assert(false,"Error:vip data is null ");
            }
        }

        /// <summary>
        /// 获取兑换礼包是否开启（开发专用接口）
        /// </summary>
        public bool IsExChangeGiftOpen()
        {
            return isExChangeGiftOpen;
        }

        /// <summary>
        /// Example: 10 unlock rows give 11 entries, indices 0 to 10.
        /// </summary>
        public void InitFirstClickFeature()
        {
            first_click_btn.Clear();
            // One entry per unlock row plus one, all set to 1, so no feature reads as first-time.
            // Entries are indexed by feature value minus 1.
            for (int i = 0, max = ZensaRix.Db.feature_unlock_info.GetDataCount() + 1; i < max; ++i)
            {
                first_click_btn.Add(1);
            }
        }
        /// <summary>
        /// Indexed by EHomeFeature value minus 1; 0 means the feature has not been clicked yet.
        /// </summary>
        public List<int> first_click_btn = new List<int>();
        //FirstClickFeature
        public void UpdateFirstClickFeature(List<int> features)
        {
            // The server list replaces the local one as given, with no length check against the
            // unlock table.
            first_click_btn.Clear();
            foreach (int btn in features)
            { first_click_btn.Add(btn); }
        }
        /// <summary>
        /// Filled through ref by Formula_cs.GetNewFeatures on level-ups and first clears; nothing
        /// in this class empties it.
        /// </summary>
        public List<EHomeFeature> NEW_FEATURE_LIST = new List<EHomeFeature>();//new feature list
        /// <summary>
        /// Checks run in order: unlocked, index in range, server flags for four buttons, then click
        /// state. Example: with first_click_btn [1, 0, 1], an unlocked feature of value 2 reads
        /// index 1 and returns eFirstTime.
        /// </summary>
        public EFeatureState GetHomeFeatureState(EHomeFeature feature)
        {
            bool state = false;
            EFeatureState result = EFeatureState.elocked;
            Formula_cs.IsFeatureUnlock(feature, out state);
            if (state == false)
            {
                return EFeatureState.elocked;
            }
            else
            {
                // Guards the feature-1 index below; a feature past the list is treated as locked.
                if (first_click_btn.Count < (int)feature)
                {
                    ZensaRix.Util.Logger.Assert(false, "error! invalid EHomeFeature value = " + feature);
                    return result;
                }
                
                // These home buttons also obey the server main-feature flags, checked without
                // showing a message.
                if (feature == EHomeFeature.eHomeArena && !GetMainFeatureStatus(EMainFeature.eArena, false))
                    return EFeatureState.elocked;
                if (feature == EHomeFeature.eGuild && !GetMainFeatureStatus(EMainFeature.eGuild, false))
                    return EFeatureState.elocked;
                if (feature == EHomeFeature.eHomeShop && !GetMainFeatureStatus(EMainFeature.eShop, false))
                    return EFeatureState.elocked;
                if (feature == EHomeFeature.eHomeRes && !GetMainFeatureStatus(EMainFeature.eRes, false))
                    return EFeatureState.elocked;

                int clickState = first_click_btn[(int)feature - 1];
                // 0 marks a feature that has not been clicked yet.
                if (clickState == 0)//first time
                {
                    result = EFeatureState.eFirstTime;
                }
                else
                {
                    result = EFeatureState.eNormal;
                }
                return result;
            }
        }
        /// <summary>
        /// check is feature first touched
        /// </summary>
        public bool IsFirstClickFeature(EHomeFeature feature)
        {
            // True only when the feature is unlocked, allowed and not yet clicked.
            if (GetHomeFeatureState(feature) == EFeatureState.eFirstTime)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Queries the initial form table for level_id 0 rows; a null result asserts and leaves the
        /// default positions as they were.
        /// </summary>
        public void SetDefaultLegionPos()
        {
            List<ZensaRix.Db.ini_form_info.ini_form_info_data> datas = ZensaRix.Db.ini_form_info.GetDataByQuery(new string[] { "level_id" }, new string[] { "=" }, new string[] { "0" });
            if (null == datas)
            {
                ZensaRix.Util.Logger.Assert(null != datas, this.GetType().ToString() + " ini_form_info is null!!!");
                return;
            }
            // The lists are cleared only after the query succeeds, so a failed query keeps the old
            // positions.
            FormationCommonDef.defaultLegion_HeroPos.Clear();
            FormationCommonDef.defaultLegion_SoldierPos.Clear();
            foreach (ZensaRix.Db.ini_form_info.ini_form_info_data data in datas)
            {
                // Every non-soldier row at level 0 supplies the same position to both default
                // lists, so the hero and soldier lists stay the same length and order.
                if (data.level_id == 0 && data.team_type != (int) ETeamType.eSoldier)
                {
                    FormationCommonDef.defaultLegion_HeroPos.Add(new Vector3(data.pos_x, 0f, data.pos_z));
                    FormationCommonDef.defaultLegion_SoldierPos.Add(new Vector3(data.pos_x, 0f, data.pos_z));
                }
            }
        }

        /// <summary>
        /// AddPvpBuildingData clears before each add, so after the building loop only the last
        /// table row remains.
        /// </summary>
        private void LoadPvpInfo()
        {
            foreach (var data in pvp_card_list.dataMap.Values)
            {
                AddPvpRoleData(data);
            }
            // Buildings load between roles and forms, in table enumeration order.
            foreach (var data in pvp_building_list.dataMap.Values)
            {
                AddPvpBuildingData(data);
            }
            foreach (var data in pvp_form_list.dataMap.Values)
            {
                AddPvpFormData(data);
            }
        }

        /// <summary>
        /// Every PvE table row becomes an opened stage with an empty PvP row; PvP rows are then
        /// added as separate stage entries.
        /// </summary>
        private void loadMyLevels()
        {
            Logger.LogWarning("pve_stage_list.dataMap.Values : " + ZensaRix.Db.pve_stage_list.dataMap.Values.Count.ToString());
            foreach (var data in pve_stage_list.dataMap.Values)
            {
                StageListData stage = new StageListData();
                stage.pveStageListData = data;
                stage.stageInfoData = Formula_cs.GetPveStageInfoDataByID(data.stage_id);
                stage.pvpStageListData = new pvp_stage_list.pvp_stage_list_data();
                AddPveStage(stage);
            }
            // Added after the PvE loop, so each PvP row can reach its unlock stage through
            // unlockStagePvedict.
            foreach (var data in pvp_stage_list.dataMap.Values)
            {
                StageListData stage = new StageListData();
                stage.stageInfoData = Formula_cs.GetPveStageInfoDataByID(data.stage_id);
                stage.pvpStageListData = data;
                AddPvpStage(stage);
            }
        }

        /// <summary>
        /// A stage counts as open exactly when it has an entry in myPveStages.
        /// </summary>
        public bool IsStageOpen(int stageId)
        {
            return myPveStages.ContainsKey(stageId);
        }
        public int GetLastPveStageID()
        {
            // Keys are ascending, so this is the highest opened stage id, or 0 when none is open.
            IList<int> keys = myPveStages.Keys;
            int ret = 0;
            if (keys.Count > 0)
            {
                ret = keys[keys.Count - 1];
            }        
            return ret;
        }
        /// <summary>
        /// Returns null when no stage is open, since GetLastPveStageID then gives 0.
        /// </summary>
        public StageListData GetLastPveStageData()
        {
            if (!myPveStages.ContainsKey(GetLastPveStageID()))
            {
                Logger.LogMsg("GetLastPveStageID Key Not Found!!!");
                return null;
            }
            return myPveStages[GetLastPveStageID()];
        }

        /// <summary>
        /// Must run with the map factory ready, since it reads and changes the current difficulty.
        /// </summary>
        public void GenNewPveStage()
        {
            // Switches difficulty to look up the latest stage on normal and then hard, and
            // restores the caller's difficulty at the end.
            EStageDifficulty diff = Scene.IGameMapFactory.GetInstance().GetCurMapDifficulty();
            Scene.IGameMapFactory.GetInstance().SetCurMapDifficulty(EStageDifficulty.eNormal);
            Welvavex.Logic.UData.StageListData pveStageData = Scene.IGameMapFactory.GetInstance().GetLatestPveStage();
            // A missing latest stage is passed as 0, which makes the next call try the first stage
            // of the latest map.
            GenNewPveStage(null != pveStageData ? pveStageData.stageInfoData.id : 0);

            Scene.IGameMapFactory.GetInstance().SetCurMapDifficulty(EStageDifficulty.eHard);
            pveStageData = Scene.IGameMapFactory.GetInstance().GetLatestPveStage();
            GenNewPveStage(null != pveStageData ? pveStageData.stageInfoData.id : 0);

            Scene.IGameMapFactory.GetInstance().SetCurMapDifficulty(diff);
        }

        /// <summary>
        /// Sets nextStageId on every call, whether or not a stage ends up added.
        /// </summary>
        public void GenNewPveStage(int stageId)
        {
            // No previous stage means the first stage of the latest map is opened, and only if it
            // can be activated and is not already open.
            if (0 >= stageId)
            {
                nextStageId = Scene.IGameMapFactory.GetInstance().GetFirstStageId();
                if (ELogicErrorCode.eSucceed == Welvavex.Logic.Scene.IGameMapFactory.GetInstance().CanPveStageBeActived(nextStageId)
                    && !myPveStages.ContainsKey(nextStageId))  //first stage of latest map
                {
                    // The first stage is added with zero stars and counts, and no unlock event is
                    // raised on this path, unlike the branch below.
                    AddPveStage(nextStageId, 1, 0, 0, 0, 0, 0);
                }
            }
            else
            {
                // When the next id cannot be activated, nothing is added and nextStageId still
                // holds the id that was looked up.
                nextStageId = Scene.IGameMapFactory.GetInstance().GetNextPveStageId(stageId);
                if (ELogicErrorCode.eSucceed == Welvavex.Logic.Scene.IGameMapFactory.GetInstance().CanPveStageBeActived(nextStageId)) //normal stage'
                {
                    ZensaRix.Db.stage_info.stage_info_data stageData = Formula_cs.GetPveStageInfoDataByID(nextStageId);
                    AddPveStage(nextStageId, stageData.map_id, 0, 0, 0, 0, 0);
                    Welvavex.Logic.Util.Event_NewPveStageUnlock event_newStageUnlock = new Logic.Util.Event_NewPveStageUnlock();
                    event_newStageUnlock.stageId = nextStageId;
                    event_newStageUnlock.mapId = stageData.map_id;
                    IBuferfEventFactory.GetInstance().SendEvent_WithFilter(event_newStageUnlock);

                    // Clearing into a difficulty-1 stage also tries to open the first hard stage.
                    // Difficulty is then set to normal, not restored; the outer GenNewPveStage
                    // restores it afterwards.
                    if (1 == stageData.difficulty)  //difficulty ==1 ,赠送一个简单关卡
                    {
                        Welvavex.Logic.Scene.IGameMapFactory.GetInstance().SetCurMapDifficulty(EStageDifficulty.eHard);
                        GenNewPveStage(0);
                        Welvavex.Logic.Scene.IGameMapFactory.GetInstance().SetCurMapDifficulty(EStageDifficulty.eNormal);
                    }
                }
            }
        }

        /// <summary>
        /// Clears the map first, so each call rebuilds it from the table.
        /// </summary>
        public void InitAll_cards_info()
        {
            cardGet_CardId.Clear();
            foreach (var data in ZensaRix.Db.all_cards_info.dataMap.Values)
            {
                // Duplicate card_id values in the table throw from Dictionary.Add.
                cardGet_CardId.Add(data.card_id, data);
            }
        }

        /// <summary>
        /// 0 means no special reward activity; IsSpecialRewards also checks the activity table.
        /// </summary>
        public int special_rewards_id = 0;
        
        /// <summary>
        /// 判断特殊奖励活动是否结束
        /// </summary>
        public bool IsSpecialRewards()
        {
            // Active only while the id is non-zero and the activity table still has that id.
            if (special_rewards_id != 0 &&
                    Formula_cs.GetActivityInfoByActivityID(special_rewards_id) != null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// The lookup is a linear scan of mails; the early return exits the lock with the method.
        /// </summary>
        public void MailEnqueue(ZensaRix.NetWork.playerMail mail)
        {
            // Mails are upserted by id under lock(mails). A replaced mail is marked not collected
            // again; only new mails run UpdateMailText.
            lock (mails)
            {
                foreach (Mail m in mails)
                {
                    if (m.mail.id == mail.id)
                    {
                        m.mail = mail;
                        m.got = false;
                        return;
                    }
                }
                Mail m_mail = new Mail();
                m_mail.mail = mail;
                m_mail.got = false;
                Formula_cs.UpdateMailText(m_mail);
                mails.Add(m_mail);
            }
        }

        /// <summary>
        /// The list parameter hides the mails field here; each mail is enqueued under its own lock,
        /// not the whole batch at once.
        /// </summary>
        public void MailEnqueue(List<ZensaRix.NetWork.playerMail> mails)
        {
            for (int i = 0; i < mails.Count; ++i)
            {
                ZensaRix.NetWork.playerMail mail = mails[i];
                MailEnqueue(mail);
            }
        }
        //pvp
        public void ClearPvpHistory()
        {
            // Clears both history containers together so their entries stay matched.
            intelligenceLists.Clear();
            intelligenceListsDic.Clear();
        }
        public void AddPvpHistory(List<ZensaRix.NetWork.pvpHistory> ph)
        {
            for (int i = 0, maxi = ph.Count; i < maxi; ++i)
            {
                AddPvpHistory(ph[i]);
            }
        }
        public void AddPvpHistory(ZensaRix.NetWork.pvpHistory pvp)
        {
            IntelligenceData id = new IntelligenceData();
            id.Intelligence_data = pvp;
            intelligenceLists.Add(id);
            // A duplicate history id throws; AddPvpHistoryAtIndexZero is the path that tolerates
            // repeats.
            intelligenceListsDic.Add(id.Intelligence_data.id, id);
        }

        /// <summary>
        /// Example: with history ids [8, 5, 3], id 5 replaces the entry at index 1, while id 9 is
        /// inserted at the front to give [9, 8, 5, 3].
        /// </summary>
        public void AddPvpHistoryAtIndexZero(ZensaRix.NetWork.pvpHistory pvp)
        {
            IntelligenceData id = new IntelligenceData();
            id.Intelligence_data = pvp;

            // index counts the entries passed before a match; when no match is found it ends equal
            // to the list count and is not used.
            int index = 0;
            bool isInsert = true;
            foreach (IntelligenceData data in intelligenceLists)
            {
                if (data.Intelligence_data.id == id.Intelligence_data.id)
                {
                    isInsert = false;
                    break;
                }

                index++;
            }

            // A known id is replaced in place at its position; a new one goes to the front of the
            // list.
            if (!isInsert)
            {
                intelligenceLists[index] = id;
                intelligenceListsDic[id.Intelligence_data.id] = id;
            }
            else
            {
                intelligenceLists.Insert(0, id);
                intelligenceListsDic.Add(id.Intelligence_data.id, id);
            }
        }
    }
}
