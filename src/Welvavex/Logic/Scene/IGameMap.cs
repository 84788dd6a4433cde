/*
 * Contract for map and stage progress: reading and setting the current map and difficulty,
 * stepping to the previous or next map, fetching a map's stages keyed by id, checking whether
 * stages and maps can be activated, counting stars, and registering a callback for map changes.
 * SceneCommonDef alongside it holds constants for star and map-slot limits.
 */
using System.Collections.Generic;
using ZensaRix.Db;
using Welvavex.Logic.UData;
using ZensaRix.Util;

namespace Welvavex.Logic.Scene{public interface IGameMap
{
	int GetLatestMap();

    StageListData GetLatestPveStage();

	int GetCurMap();

	int GetLastMap();

	void SetCurMap( int mapId );

	int GetPreviousMap();

	int GetNextMap();

    /// <summary>
    /// SortedDictionary keys are stage ids, so enumerating the result runs in ascending id order.
    /// </summary>
    SortedDictionary<int, StageListData> GetCurMapLevelData();

    bool IsPveLevelFinishedInCurMap( int id );

	EStageDifficulty GetCurMapDifficulty();

    void SetCurMapDifficulty(EStageDifficulty diff);

    int GetNextPveStageId(int stage_id);

	ELogicErrorCode CanPveStageBeActived( int stage_id );

	/// <summary>
	/// The default -1 matches no EStageDifficulty value, since those are 1 and 2.
	/// </summary>
	ELogicErrorCode CanMapBeActived(int map_id, int difficulty = -1);

	int GetFirstStageId();

	bool IsPveStageActived(int stage_id);

    bool IsPvpStageActived(int stage_id);

    bool IsCurMapAllCleared();

	int GetLastPveStageInMap(int map_id);

	int GetCurMapPosIdxByMapType(EMapType type);

	EMapType GetMapTypeByMapPosIdx(int idx);

    EMapType GetCurMapType();

    void SetMapChangeCB(Void_Int_Int cb);

	int GetMapCurStar(int mapId, int diff);

    SortedDictionary<int, StageListData> GetMapLevelData( int mapId );

    List<StageListData> GetResIsland();

	int GetMineOccupyCount();
};

public static class SceneCommonDef
{
    public const int MAX_STAR_PER_LEVEL   = 3;
    public const int MAX_MAP_COUNT        = 19;
    public const int HOME_MAP_STARTIDX    = 0;
    public const int PVE_MAP_STARTIDX     = 1;
    public const int PVP_MAP_STARTIDX     = 19;
    public const int Res_Land_Type        = 3;
};
}
