/*
 * Tracks which map the player is on and which stage difficulty is selected, and answers map and
 * stage questions by combining the player's stage records in LocalUserData with the stage_info and
 * map_info tables. SetCurMap sorts a map index into home, PVE or PVP and keeps separate current
 * ids for PVE (shared with home) and PVP. It then notifies the registered callback and sends a
 * change-map event. Several queries read the shared curDifficulty, so checks that need another
 * difficulty switch it and restore it afterward. The last regular stage of each map and difficulty
 * is computed once and kept in a cache keyed by LastPveStageData.
 */
using System.Collections.Generic;
using ZensaRix.Util;
using ZensaRix.Event;
using ZensaRix.Db;

namespace Welvavex.Logic.Scene.Impl
{
    //游戏地图逻辑相关

    public class GameMapMgr : IGameMap
    {
        /// <summary>
        /// Cache key for GetLastPveStageInMap: a map id, a difficulty and a level type, compared by
        /// value.
        /// </summary>
        public class LastPveStageData
        {
            public int pMapId = 0;
            public int pCurDiff = 0;
            public int pType = 0;
            public LastPveStageData(int apMapId, int apCurDiff, int apType) { pMapId = apMapId; pCurDiff = apCurDiff; pType = apType;}
            /// <summary>
            /// Reference equality or three equal fields both count, so a freshly built key with the
            /// same values finds an existing cache entry.
            /// </summary>
            override public bool Equals(object obj)
            {
                bool retValue = base.Equals(obj);
                LastPveStageData other = (LastPveStageData)obj;
                retValue |= (other.pMapId == pMapId && other.pCurDiff == pCurDiff && other.pType == pType);
                return retValue;
            }
            /// <summary>
            /// Concatenates the three values as decimal text and parses the result, e.g. map 3,
            /// difficulty 1, type 4 gives "314" and hash 314, so keys with equal fields hash alike.
            /// </summary>
            override public int GetHashCode()
            {
                string Str = pMapId.ToString() + pCurDiff.ToString() + pType.ToString();
                return int.Parse(Str);
            }
        }
        EMapType curMapType = EMapType.eNone;                   //当前地图类型
        /// <summary>
        /// Single listener that SetCurMap calls with (previous id, new id); SetMapChangeCB replaces
        /// it rather than adding to it.
        /// </summary>
        Void_Int_Int mapChangeCB = null;

        /// <summary>
        /// Previous id of the same map kind as reported by the latest SetCurMap; 0 when the kind
        /// falls outside home, PVE and PVP.
        /// </summary>
        int lastMapId = 0;
        int curMapId = 0;
        /// <summary>
        /// Last home or PVE map entered; -1 until SetCurMap picks one, and 0 after entering home,
        /// since home and PVE share this slot.
        /// </summary>
        int curPveMapId = -1;
        /// <summary>
        /// Last PVP map entered, -1 until then; that -1 is what SetCurMap reports as previous when
        /// entering the first PVP map.
        /// </summary>
        int curPvpMapId = -1;
        /// <summary>
        /// Read by GetLatestPveStage, GetFirstStageId, the one-argument GetLastPveStageInMap and
        /// the default of CanMapBeActived.
        /// </summary>
        Welvavex.Logic.UData.EStageDifficulty curDifficulty = Welvavex.Logic.UData.EStageDifficulty.eNormal;
        /// <summary>
        /// Regular stages per key, highest pos_id first; entries are added on first lookup and
        /// never removed.
        /// </summary>
        Dictionary<LastPveStageData, List<stage_info.stage_info_data>> pveStageRecDic = new Dictionary<LastPveStageData, List<stage_info.stage_info_data>>();

        //获取当前玩家能去的最大地图ID
        public int GetLatestMap()
        {
            // GetLatestPveStage returns null when the player has no non-boss record at the current
            // difficulty, which leaves this value.
            int latestMapId = 1;    //保底 

            //从已完成的PVE关卡中查找
            global::Welvavex.Logic.UData.StageListData data = GetLatestPveStage();
            if (data != null)
            {
                latestMapId = data.stageInfoData.map_id;
            }

            return latestMapId;
        }

        public void SetCurMap(int mapId)
        {
            // Negative ids are rejected after the assert logs; every non-negative id maps to home,
            // PVE or PVP in GetMapTypeByMapPosIdx.
            if(!Logger.Assert(mapId >= 0, ("error! SetCurMap("+mapId+"), id invalid !")))
                return;

            // Both ids are reset first, so a type outside the switch notifies (0, 0).
            lastMapId = 0;
            curMapId = 0;

            curMapType = GetMapTypeByMapPosIdx(mapId);

            switch (curMapType)
            {
                case EMapType.eHomeMap:
                case EMapType.ePveMap:
                    // The previous map is read from the per-kind slot before it is overwritten,
                    // e.g. curPveMapId 2 and SetCurMap(3) notifies (2, 3).
                    lastMapId = curPveMapId;
                    curMapId = mapId;

                    curPveMapId = mapId;
                    break;
                case EMapType.ePvpMap:
                    lastMapId = curPvpMapId;
                    curMapId = mapId;

                    curPvpMapId = mapId;
                    break;
                default:
                    break;
            }

            if (mapChangeCB != null) mapChangeCB(lastMapId, curMapId);  //通知gameroot切换地图

            // Home (id 0) records no difficulty index; other maps store the current difficulty
            // with the map id.
            if (mapId != 0) GameMapCommonUtil.GetInstance().SetMapIdx_Diff(GetCurMapDifficulty(), mapId);

            // The event carries the id as passed and the classified type, and is sent after the
            // callback.
            global::Welvavex.Logic.Util.Event_ChangeGameMap ev = new Welvavex.Logic.Util.Event_ChangeGameMap();
            ev.newMapType = curMapType;
            ev.newMapId = mapId;
            IEventFactory.GetInstance().SendEvent(ev);
        }
        public EMapType GetCurMapType()
        {
            return curMapType;
        }
        /// <summary>
        /// Home and PVE both read curPveMapId, so after SetCurMap(0) this returns 0; any other type
        /// also returns 0.
        /// </summary>
        public int GetCurMap() 
        {
            int idx = 0;
            switch (curMapType)
            {
                case EMapType.eHomeMap:
                case EMapType.ePveMap:
                    idx = curPveMapId;
                    break;
                case EMapType.ePvpMap:
                    idx = curPvpMapId;
                    break;
                default:
                    break;
            }

            return idx;
        }
        public int GetLastMap() { return lastMapId; }
        /// <summary>
        /// One map back, never below map 1: curPveMapId 3 gives 2, 1 gives 1, and the initial -1
        /// stays -1.
        /// </summary>
        public int GetPreviousMap() { return curPveMapId - 1 > 0 ? curPveMapId - 1 : curPveMapId; }

        public List<Welvavex.Logic.UData.StageListData> GetResIsland()
        {
            // All stage_info rows of the PVP level type, ordered by map_id ascending.
            List<stage_info.stage_info_data> infoList = stage_info.GetDataByQuery(new string[]{"type"},new string[]{"="}, new string[]{((int)Welvavex.Logic.UData.ELevelType.ePvpLevel).ToString()},new string[]{"map_id"}, new string[]{"ASC"});
            List<Welvavex.Logic.UData.StageListData> result = new List<Welvavex.Logic.UData.StageListData>();
            Welvavex.Logic.UData.StageListData stageData;
            foreach (stage_info.stage_info_data info in infoList)
            {
                // The player's PVP record is used when one exists; otherwise a new StageListData
                // holding only the table row is added, so every configured island appears in the
                // result.
                stageData = Welvavex.Logic.UData.LocalUserData.GetInstance().GetPvpStageDictById(info.id);
                if (stageData == null)
                {
                    stageData = new Welvavex.Logic.UData.StageListData();
                    stageData.stageInfoData = info;
                }
                result.Add(stageData);
            }
            return result;
        }
        
        public int GetMineOccupyCount()
        {
            // Goes through IGameMapFactory's instance rather than this object, then counts entries
            // whose PVP record has status 1; entries without a PVP record are skipped.
            List<Welvavex.Logic.UData.StageListData> list = IGameMapFactory.GetInstance().GetResIsland();

            int curOccupyCount = 0;
            for (int i=0,max=list.Count;i<max;i++)
            {
                if(list[i]==null) continue;
                if(list[i].pvpStageListData==null)
                {
                    continue;
                }
                if(list[i].pvpStageListData.status == 1)
                {
                    curOccupyCount++;
                }
            }

            return curOccupyCount;
        }

        public int GetNextMap()
        {
            // Steps one map past the current PVE map only while it is below the latest reachable
            // map: current 2 and latest 4 give 3, while current 4 gives 4.
            int latestMapId = GetLatestMap();

            if (curPveMapId < latestMapId)
            {
                return curPveMapId + 1;
            }

            return curPveMapId;
        }

        public SortedDictionary<int, UData.StageListData> GetCurMapLevelData()
        {
            return GetMapLevelData(curPveMapId);
        }

        /// <summary>
        /// Filters the player's PVE stage records, keyed and so sorted by stage id, by map_id,
        /// skipping records without table data.
        /// </summary>
        public SortedDictionary<int, UData.StageListData> GetMapLevelData(int mapId)
        {
            SortedDictionary<int, UData.StageListData> result = new SortedDictionary<int, UData.StageListData>();
            foreach (KeyValuePair<int, UData.StageListData> element in Welvavex.Logic.UData.LocalUserData.GetInstance().myPveStages)
            {
                if (element.Value.stageInfoData == null) continue;
                if (element.Value.stageInfoData.map_id != mapId) continue;
                result.Add(element.Key, element.Value);
            }

            // An empty match yields null, not an empty dictionary, so callers must check for null.
            if (result != null && 0 < result.Count)
            {
                return result;
            }

            return null;
        }

        /// <summary>
        /// A stage counts as finished when its record in the current PVE map has at least one star;
        /// missing map data, a missing stage or a missing PVE record gives false.
        /// </summary>
        public bool IsPveLevelFinishedInCurMap(int id)
        {
            SortedDictionary<int, UData.StageListData> levels = GetCurMapLevelData();
            if (levels == null || levels.ContainsKey(id) == false) return false;

            Welvavex.Logic.UData.StageListData data = levels[id];
            if (data.pveStageListData == null) return false;
            return data.pveStageListData.star > 0;
        }

        public UData.EStageDifficulty GetCurMapDifficulty()
        {
            return curDifficulty;
        }

        public void SetCurMapDifficulty(UData.EStageDifficulty diff)
        {
            // Values at or above eMax are ignored, leaving the previous difficulty in place.
            if (diff == curDifficulty) return;
            if (UData.EStageDifficulty.eMax <= diff) return;
            curDifficulty = diff;
        }
        /// <summary>
        /// Among the player's PVE records at the current difficulty, ignoring boss-type stages,
        /// picks the highest map_id and, within it, the highest pos_id.
        /// </summary>
        public global::Welvavex.Logic.UData.StageListData GetLatestPveStage()
        {
            int minPosId = 0;
            int maxMapId = 0;
            global::Welvavex.Logic.UData.StageListData data = null;
            foreach (global::Welvavex.Logic.UData.StageListData element in global::Welvavex.Logic.UData.LocalUserData.GetInstance().myPveStages.Values)
            {
                if (element.stageInfoData.type == (int)global::Welvavex.Logic.UData.ELevelType.ePveMBoss) continue;
                if (element.stageInfoData.difficulty != (int)GetCurMapDifficulty()) continue;
                // A larger map resets the pos_id mark to this stage's, so records (map 1, pos 5),
                // (map 2, pos 1), (map 2, pos 3) end on map 2, pos 3.
                if (element.stageInfoData.map_id > maxMapId)
                {
                    maxMapId = element.stageInfoData.map_id;
                    minPosId = element.stageInfoData.pos_id;
                    data = element;
                }
                else if (element.stageInfoData.map_id >= maxMapId)
                {
                    // Reached only when map_id equals the best map so far, so pos_id decides.
                    if (element.stageInfoData.pos_id > minPosId)
                    {
                        minPosId = element.stageInfoData.pos_id;
                        data = element;
                    }
                }
            }

            // No candidate, or a best pos_id of 0 or less, returns null.
            if (0 >= minPosId) return null;

            global::Welvavex.Logic.UData.StageListData retValue = data; 
            return retValue;
        }

        //获取下一个关卡ID
        public int GetNextPveStageId(int stage_id)
        {
            // Non-positive ids have no successor and give 0; otherwise the next_stage of the table
            // row is returned.
            if (0 >= stage_id) return 0;
            stage_info.stage_info_data curStageInfoData = Welvavex.Logic.UData.Formula_cs.GetPveStageInfoDataByID(stage_id);
            return curStageInfoData.next_stage;
        }

        //获取第一个关卡ID
        public int GetFirstStageId()
        {
            // Fixed starting stage ids per difficulty; any other difficulty gives 0.
            int retValue = 0;
            switch(curDifficulty)
            {
                case Welvavex.Logic.UData.EStageDifficulty.eNormal :
                    retValue = 1101; break;
                case Welvavex.Logic.UData.EStageDifficulty.eHard :
                    retValue = 1203; break;
                default:
                    break;
            }
            return retValue;
        }

        private int GetFirstMapId()
        {
            return 1;
        }

        //pve关卡是否已开启，服务器不判断这个
        public bool IsPveStageActived(int stage_id)
        {
            // Id 0 counts as satisfied, so a stage whose pre_stage is 0 has no prerequisite, and a
            // map whose last-stage lookup gives 0 counts as cleared.
            if (stage_id == 0) return true;
            if (!Welvavex.Logic.UData.LocalUserData.GetInstance().myPveStages.ContainsKey(stage_id)) return false;

            Welvavex.Logic.UData.StageListData pveLevelData = Welvavex.Logic.UData.LocalUserData.GetInstance().myPveStages[stage_id];
            // Activated means the player's record has at least one star.
            return pveLevelData.pveStageListData.star>0;
        }

        //pvp关卡是否已开启，服务器不判断这个
        public bool IsPvpStageActived(int stage_id)
        {
            // Any PVP record for the id, whatever its status, counts as activated.
            if (null==Welvavex.Logic.UData.LocalUserData.GetInstance().GetPvpStageDictById(stage_id))
            {
                return false;
            }
            return true;
        }

        public bool IsCurMapAllCleared()
        {
            // GetLastPveStageInMap(map) reads curDifficulty, so the difficulty is switched to
            // Normal, then to Hard, and restored at the end; both last stages must have stars.
            Welvavex.Logic.UData.EStageDifficulty orgDif = GetCurMapDifficulty();

            Welvavex.Logic.UData.EStageDifficulty newDif = Welvavex.Logic.UData.EStageDifficulty.eNormal;
            SetCurMapDifficulty(newDif);
            int stageId = GetLastPveStageInMap(GetCurMap());
            bool isCommonCleared = IsPveStageActived(stageId);

            newDif = Welvavex.Logic.UData.EStageDifficulty.eHard;
            SetCurMapDifficulty(newDif);
            stageId = GetLastPveStageInMap(GetCurMap());
            bool isHardCleared = IsPveStageActived(stageId);
            SetCurMapDifficulty(orgDif);
            return isCommonCleared && isHardCleared;
        }

        //根据关卡id推算出关卡是否激活：参照该关卡map_id的解锁状态，preStage解锁状态，玩家当前等级
        public Welvavex.Logic.UData.ELogicErrorCode CanPveStageBeActived(int stage_id)
        {
            // Non-positive ids fall back to the first stage of the current difficulty.
            if (0 >= stage_id) stage_id = GetFirstStageId();
            Welvavex.Logic.UData.ELogicErrorCode retErr = Welvavex.Logic.UData.ELogicErrorCode.eSucceed;

            // The map check uses the current difficulty through CanMapBeActived's default, not the
            // stage's own difficulty, and its error is returned unchanged.
            stage_info.stage_info_data stageInfoData = Welvavex.Logic.UData.Formula_cs.GetPveStageInfoDataByID(stage_id);

            //地图ID需要
            if ((retErr = CanMapBeActived(stageInfoData.map_id)) != Welvavex.Logic.UData.ELogicErrorCode.eSucceed)
            {
                Logger.LogMsg(" stage belong map is Locked! ");
                return retErr;
            }

            //前置关卡需要
            if (!IsPveStageActived(stageInfoData.pre_stage))
            {
                Logger.LogMsg(" StageId:" + stage_id.ToString() + " IsPveStageActived( preStage pass) false! ");
                return Welvavex.Logic.UData.ELogicErrorCode.ePrestageNotSatisfy;
            }

            //地图难度关卡需要
            Welvavex.Logic.UData.EStageDifficulty curDif = GetCurMapDifficulty();
            // Hard stages fail while the hard-difficulty feature is locked; once it is unlocked, a
            // hard stage outside map 1 also needs the same map cleared on Normal. Both failures
            // set eNormalMapNotClear and fall through to the return.
            if (Welvavex.Logic.UI.Frame.UICommonUtil.UnlockNewFeature(Welvavex.Logic.UData.EHomeFeature.eMapDiffHard, false) == false && stageInfoData.difficulty == (int)Welvavex.Logic.UData.EStageDifficulty.eHard)
            {
                retErr = Welvavex.Logic.UData.ELogicErrorCode.eNormalMapNotClear;
            }
            else if (stageInfoData.difficulty == (int)Welvavex.Logic.UData.EStageDifficulty.eHard
                && stageInfoData.map_id != GetFirstMapId()
            )
            {
                // The selected difficulty was saved in curDif and is restored after the check.
                SetCurMapDifficulty(Welvavex.Logic.UData.EStageDifficulty.eNormal);
                if (!IsMapAllClear(stageInfoData.map_id, Welvavex.Logic.UData.EStageDifficulty.eNormal))
                {
                    Logger.LogWarning("EStageDifficulty.eNormal map not clear!  hard map can't Active!!");
                    retErr = Welvavex.Logic.UData.ELogicErrorCode.eNormalMapNotClear;
                }
                SetCurMapDifficulty(curDif);
            }
            
            return retErr;
        }

        public int GetLastPveStageInMap(int map_id)
        {
            return GetLastPveStageInMap(map_id, curDifficulty);
        }
        public int GetLastPveStageInMap(int map_id, Welvavex.Logic.UData.EStageDifficulty diff)
        {
            // The type field is always the boss type here, so the key varies only by map and
            // difficulty.
            LastPveStageData lastData = new LastPveStageData(map_id, (int)diff, (int)Welvavex.Logic.UData.ELevelType.ePveMBoss);
            if (pveStageRecDic.ContainsKey(lastData))
            {
                List<stage_info.stage_info_data> lastDataList = pveStageRecDic[lastData];
                if (lastDataList != null && 0 < lastDataList.Count)
                {
                    return lastDataList[0].id;
                }
            }
            
            // Column names with their types, passed to GetStageInfoByMapId along with the map id.
            Dictionary<string, string> varify = new Dictionary<string, string>();
            varify.Add("id", "int");
            varify.Add("difficulty", "int");
            varify.Add("type", "int");
            varify.Add("pos_id", "int");

            List<stage_info.stage_info_data> list = Welvavex.Logic.UData.Formula_cs.GetStageInfoByMapId(map_id, varify);
             List<stage_info.stage_info_data> posIdList = new List<stage_info.stage_info_data>();
            for (int i = 0; i < list.Count; ++i)
            {
                stage_info.stage_info_data ele = list[i];
                if (ele.difficulty != (int)diff) continue;
                // Keeps stages of the requested difficulty whose type is below the boss type.
                if (ele.type >= (int)Welvavex.Logic.UData.ELevelType.ePveMBoss) continue;

                posIdList.Add(ele);
            }

            // A map with no such stages returns 0 without caching, so it is queried again on the
            // next call.
            if (posIdList == null || 0 >= posIdList.Count) return 0;
            // Descending pos_id puts the map's last regular stage first: pos_ids 1, 3, 2 sort to
            // 3, 2, 1.
            posIdList.Sort(SortStageInfoDataByPosId);
            pveStageRecDic.Add(lastData, posIdList);
            return posIdList[0].id;
        }

        /// <summary>
        /// Comparison for descending pos_id order; equal pos_ids compare as 0.
        /// </summary>
        int SortStageInfoDataByPosId(stage_info.stage_info_data a, stage_info.stage_info_data b)
        {
            if (a.pos_id == b.pos_id) return 0;
            if (a.pos_id > b.pos_id) return -1;
            return 1;
        }

        //根据地图ID，判断博物馆中地图是否激活：是否地图是否解锁，是否在解锁的范围内
        public Welvavex.Logic.UData.ELogicErrorCode CanMapBeActived(int map_id, int aDifficulty = -1)
        {
            // -1 selects the current difficulty.
            if (-1 == aDifficulty)
            {
                aDifficulty = (int)curDifficulty;
            }
            Welvavex.Logic.UData.ELogicErrorCode retErr = Welvavex.Logic.UData.ELogicErrorCode.eSucceed;
            // Only the first map_info row for the map and difficulty is used; no row gives
            // eDataError.
            List<map_info.map_info_data> infolist = map_info.GetDataByQuery(new string[] {"map_id", "difficulty"}, new string[]{"=", "="}, new string[]{map_id.ToString(), aDifficulty.ToString()});
            if (infolist == null || 0 >= infolist.Count) 
            {
                return Welvavex.Logic.UData.ELogicErrorCode.eDataError;
            }
            // The player's level must reach level_limit; nothing else is checked, so a matching
            // row otherwise gives eSucceed.
            map_info.map_info_data mapInfoData = infolist[0];

            //角色等级不够，该地图无法开启
            if (Welvavex.Logic.UData.LocalUserData.GetInstance().userListData.level < mapInfoData.level_limit)
            {
                Logger.LogMsg(" player level not enough!!  user:" + Welvavex.Logic.UData.LocalUserData.GetInstance().userListData.level.ToString() + " limit:" + mapInfoData.level_limit.ToString());
                return Welvavex.Logic.UData.ELogicErrorCode.ePlayerLevelNotEnough;
            }

            return retErr;
        }

        //通过地图类型获取posIdx
        public int GetCurMapPosIdxByMapType(EMapType type)
        {
            // PVE returns the current map and PVP the eMindLab scene value; any other type, home
            // included, asserts and returns 0.
            int retValue = 0;
            switch (type)
            {
                case EMapType.ePveMap:
                    retValue = GetCurMap();
                    break;
                case EMapType.ePvpMap:
                    retValue = (int)EGameScene.eMindLab;
                    break;
                default:
                    Logger.Assert(false, "error! Unknown EMapType = "+type);
                    break;
            }

            return retValue;
        }
        public EMapType GetMapTypeByMapPosIdx(int idx)
        {
            // Index 0 is home, 1 up to eMindLab minus 1 are PVE maps, and eMindLab and above are
            // PVP; only negatives give eNone.
            if (idx == 0)   return EMapType.eHomeMap;
            if (0 < idx && idx < (int)EGameScene.eMindLab)   return EMapType.ePveMap;
            if ((int)EGameScene.eMindLab <= idx)  return EMapType.ePvpMap;
            return EMapType.eNone;
        }

        //设置地图改变回调
        public void SetMapChangeCB(Void_Int_Int cb)
        {
            // Only one listener is kept; passing null stops notifications.
            mapChangeCB = cb;
        }

        //获取地图当前全部关卡的星级
        public int GetMapCurStar(int mapId, int diff)
        {
            // Sums the stars of the map's stage records at the given difficulty, skipping
            // boss-type stages and stages without a PVE record; a map without records gives 0.
            SortedDictionary<int, Welvavex.Logic.UData.StageListData> result = GetMapLevelData(mapId);
            int star = 0;
            if (result != null && result.Count > 0)
            {
                foreach (KeyValuePair<int, Welvavex.Logic.UData.StageListData> element in result)
                {
                    if (element.Value == null || element.Value.pveStageListData == null
                        || element.Value.stageInfoData.difficulty != diff
                        || element.Value.stageInfoData.type == (int)Welvavex.Logic.UData.ELevelType.ePveMBoss)
                    {
                        continue;
                    }

                    star += element.Value.pveStageListData.star;
                }
            }
            return star;
        }

        //判断某个地图是否通关
        private bool IsMapAllClear(int mapId, Welvavex.Logic.UData.EStageDifficulty diff)
        {
            // Cleared means the last regular stage at that difficulty has stars; a difficulty with
            // no regular stages in the map counts as cleared.
            int id = GetLastPveStageInMap(mapId, diff);
            return IsPveStageActived(id);
        }
    }
}
