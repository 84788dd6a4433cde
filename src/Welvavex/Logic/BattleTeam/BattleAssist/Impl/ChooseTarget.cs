/*
 * Picks an enemy legion for each player legion and draws a world-space arrow from each legion to
 * its target. SetTeamBases must run first, because every lookup, assignment and drawing pass reads
 * the id-keyed team tables it builds. Init subscribes the two event handlers, and ShutDown
 * unsubscribes them and releases everything. Targets come in one at a time through the
 * choose-target event, which writes into the per-side choice map. They are also filled in bulk by
 * grid distance when the show event finds side A's map empty or out of step with its team count.
 * Drawing always reads side A's map and rebuilds every arrow from scratch.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ZensaRix.Event;
using ZensaRix.Res;
using ZensaRix.Util;
using Welvavex.Logic.CoDef;
using Welvavex.Logic.Util;
using UnityEngine;
using Welvavex.Logic.BattleTeam.BattleAssist;
using Welvavex.Logic.Role;

namespace Welvavex.Logic.BattleTeam.BattleAssist.Impl
{
    public class ChooseTarget : IChooseTarget
    {
        /// <summary>
        /// Prefab paths for the two arrow assets, loaded on the first draw into assistAsset and
        /// restrainAssist.
        /// </summary>
        private const string TargetArrowPrefabPath = "Effect/TargetArrow.prefab";
		private const string TargetArrowPrefab_restrain = "Effect/TargetArrow_restrain.prefab";
        /// <summary>
        /// Team tables keyed by TeamBase.GetID(); GetTeamBases maps ePlayerA to the player table
        /// and ePlayerB to the enemy table.
        /// </summary>
        private Dictionary<int, TeamBase> playerTeamDic;
        private Dictionary<int, TeamBase> enemyTeamDic;

        /// <summary>
        /// Maps a legion id to its chosen target id, with one map per side, created lazily by
        /// GetChooseMap. SetTarget and the automatic pass write these maps, and GetTargetId reads
        /// them.
        /// </summary>
        private Dictionary<int, int> playerChooseMap;
        private Dictionary<int, int> enemyChooseMap;
        /// <summary>
        /// Arrow instances keyed by source legion id; ClearChooseAssist destroys all of them before
        /// each redraw.
        /// </summary>
        private Dictionary<int, GameObject> targetArrowDic;
        /// <summary>
        /// Asset handles loaded once on the first draw and released in ShutDown.
        /// </summary>
        private AssetRef assistAsset;
		private AssetRef restrainAssist;
        public ChooseTarget()
        {
        }

        public void Init()
        {
            IEventFactory.GetInstance().RegisterEvent(Event_ShowChooseTarget.EVENT_ID, ShowChooseAssist);
            IEventFactory.GetInstance().RegisterEvent(Event_ChooseTarget.EVENT_ID, SetTarget_Event);
        }

        /// <summary>
        /// A null list leaves that side's existing table untouched, while a non-null list replaces
        /// it with a newly built table.
        /// </summary>
        public void SetTeamBases(List<TeamBase> aPlayerTeams, List<TeamBase> aEnemyTeams)
        {
            SetTeamDic(ref playerTeamDic, aPlayerTeams);
            SetTeamDic(ref enemyTeamDic, aEnemyTeams);
        }

        /// <returns> -1: miss </returns>
        public int GetTargetId(int legionId, EPlayerSide side)
        {
            int aChooseId = -1;

            // GetChooseMap creates the map if it is missing, so asking before any choice is made
            // returns -1.
            Dictionary<int, int> chooseMap = GetChooseMap(side);
            if (chooseMap.ContainsKey(legionId))
            {
                aChooseId = chooseMap[legionId];
            }

            return aChooseId;
        }

        public void ShutDown()
        {
            IEventFactory.GetInstance().UnregisterEvent(Event_ShowChooseTarget.EVENT_ID, ShowChooseAssist);
            IEventFactory.GetInstance().UnregisterEvent(Event_ChooseTarget.EVENT_ID, SetTarget_Event);

            ClearChooseAssist();
            if (null != assistAsset)
            {
                assistAsset.Release();
                assistAsset = null;
            }
			if (null != restrainAssist)
			{
				restrainAssist.Release();
				restrainAssist = null;
			}

            if (null != playerTeamDic)
            {
                playerTeamDic.Clear();
                playerTeamDic = null;
            }
            if (null != enemyTeamDic)
            {
                enemyTeamDic.Clear();
                enemyTeamDic = null;
            }
            if (null != playerChooseMap)
            {
                playerChooseMap.Clear();
                playerChooseMap = null;
            }
            if (null != enemyChooseMap)
            {
                enemyChooseMap.Clear();
                enemyChooseMap = null;
            }
        }

        /// <summary>
        /// Handler for Event_ChooseTarget that passes the event's legion, target and side to
        /// SetTarget.
        /// </summary>
        public void SetTarget_Event(EventDataBase data)
        {
            if (null == data) { return; }

            Event_ChooseTarget setChooseData = (Event_ChooseTarget)data;
            if (null == setChooseData)
            {
                Logger.LogWarning(" SetTarget_Event ChooseTarget Event is Null!" + GetHashCode());
                return;
            }

            SetTarget(setChooseData.legionId, setChooseData.targetId, setChooseData.side);
        }

        /// <summary>
        /// Records a manual choice. The legion must exist on its own side and the target on the
        /// opposite side; otherwise a warning is logged and the map stays unchanged. An existing
        /// choice for the legion is overwritten. Example: for side ePlayerA, legion 3 and target 7,
        /// id 3 must be in the player table and id 7 in the enemy table, and then
        /// playerChooseMap[3] becomes 7.
        /// </summary>
        private void SetTarget(int legionId, int targetId, EPlayerSide side)
        {
            Dictionary<int, TeamBase> teamBaseDic = GetTeamBases(side);

            EPlayerSide theOtherSide = ((side == EPlayerSide.ePlayerA) ? EPlayerSide.ePlayerB : EPlayerSide.ePlayerA);
            Dictionary<int, TeamBase> otherTeamBaseDic = GetTeamBases(theOtherSide);

            if (!teamBaseDic.ContainsKey(legionId))
            {
                Logger.LogWarning(" Not found LegionId:" + legionId + " in Side:" + side);
                return;
            }
            if (!otherTeamBaseDic.ContainsKey(targetId))
            {
                Logger.LogWarning(" Not found LegionId:" + targetId + " in Side:" + theOtherSide);
                return;
            }

            Dictionary<int, int> chooseMap = GetChooseMap(side);

            if (chooseMap.ContainsKey(legionId))
            {
                chooseMap[legionId] = targetId;
            }
            else
            {
                chooseMap.Add(legionId, targetId);
            }
        }

        /// <summary>
        /// Handler for Event_ShowChooseTarget that forwards the event's show flag.
        /// </summary>
        private void ShowChooseAssist(EventDataBase data)
        {
            if (null == data)
            {
                Logger.LogWarning(" ShowChooseAssit EventDataBase is Null! ");
                return;
            }

            Event_ShowChooseTarget showChooseEvent = (Event_ShowChooseTarget)data;
            if (null == showChooseEvent)
            {
                Logger.LogWarning(" ShowChooseAssit Event_ShowChooseTarget is Null! ");
                return;
            }
            ShowChooseAssist(showChooseEvent.show);
        }

        /// <summary>
        /// When show is false, only the arrows are removed and the choices are kept. When show is
        /// true, the arrows are rebuilt, and choices are first filled in automatically when needed.
        /// </summary>
        private void ShowChooseAssist(bool show)
        {
            if (!show)
            {
                ClearChooseAssist();
                return;
            }

            // The side is fixed to ePlayerA, so the automatic pass and the drawing cover only the
            // player's legions.
            EPlayerSide side = EPlayerSide.ePlayerA;
            EPlayerSide theOtherSide = ((side == EPlayerSide.ePlayerA) ? EPlayerSide.ePlayerB : EPlayerSide.ePlayerA);
            Dictionary<int, TeamBase> teamBaseDic = GetTeamBases(side);
            Dictionary<int, TeamBase> otherTeamBaseDic = GetTeamBases(theOtherSide);
            Dictionary<int, int> chooseMap = GetChooseMap(side);


            if (null == teamBaseDic)
            {
                Logger.LogWarning(" ChooseTarget ShowChooseAssist GetTeamBase Null! " + GetHashCode());
                return;
            }
            if (null == chooseMap)
            {
                chooseMap = new Dictionary<int, int>();
            }
			bool bInit = false;
			// The automatic pass runs when there are no choices yet or the number of choices
			// differs from the number of player teams. Existing choices survive because the pass
			// only adds legion ids that are missing. A legion skipped for lacking a center flag
			// keeps the counts unequal, so the pass runs again on every show.
			if (0 >= chooseMap.Count)
			{
				bInit = true;
			}
			else if(chooseMap.Count != teamBaseDic.Count)
			{
				bInit = true;
			}
			if( bInit )
			{
				Dictionary<int,GridPathNode> sideNodeDic = new Dictionary<int, GridPathNode>();
				Dictionary<int,GridPathNode> otherSideNodeDic = new Dictionary<int, GridPathNode>();
                // disDict holds enemy ids in buckets by pick level, sortListDict orders player
                // legions by grid node ID, and disTempDict groups enemy ids by distance for the
                // current legion. Each SortedList keeps its keys in ascending order.
                SortedList disDict = new SortedList();
                SortedList sortListDict = new SortedList();
                SortedList disTempDict = new SortedList();
                List<int> disList = new List<int>();
                Vector3 pos;
                // These two values are passed through to DisStep_Weight as its step and weight
                // limits.
                int maxDis = 8;
                int maxWeight = 7;
                int dis;
                int aIndex = -1;
                int disIndex = -1;
                int bIndex = -1;
                GridPathNode aPathNode = null;
                // Enemy ids already picked by some player legion during this pass.
                List<int> otherSideNodeList = new List<int>();
				List<int> disIndexList = new List<int>();
                // Each player legion with a center flag is mapped to its grid node. When two
                // legions share a node ID, only the first is kept in sortListDict, so the later
                // one gets no automatic target.
                foreach (var data in teamBaseDic)
                {
                    if (null == data.Value.GetCenterFlag())
                    {
                        Logger.LogWarning("teamBase data.value.GetCenterFlag is Null!");
                        continue;
                    }
					pos = data.Value.GetPosition();
					aPathNode = GridPathMapMono.GetInstance().GetGridNodeByVector3(pos);
					sideNodeDic.Add(data.Key, aPathNode);
                    if (!sortListDict.Contains(aPathNode.ID))
                    {
                        sortListDict.Add(aPathNode.ID, data.Key);
                    }
                    else
                    {
                        Logger.LogWarning("Duplicate Node.id:" + aPathNode.ID);
                    }
                }
                // Enemy legions without a center flag are not considered as candidates.
                foreach (var data in otherTeamBaseDic)
                {
                    if (null == data.Value.GetCenterFlag())
                    {
                        Logger.LogWarning("teamBase data.value.GetCenterFlag is Null!");
                        continue;
                    }
                    pos = data.Value.GetPosition();
                    aPathNode = GridPathMapMono.GetInstance().GetGridNodeByVector3(pos);
                    otherSideNodeDic.Add(data.Key, aPathNode);
                }

				// Player legions are handled in ascending grid node ID, so when two of them
				// compete for the same enemy, the one with the lower node ID gets it first.
				for(int i = 0, len = sortListDict.Count; i < len; ++i)
				{
                    aIndex = Convert.ToInt32(sortListDict.GetByIndex(i));
					aPathNode = sideNodeDic[aIndex];

					//寻找距离最近的敌方目标并记录下来，目标寻找的路线另外处理
					foreach(var anOtherNode in otherSideNodeDic)
					{
						// Enemies are grouped by distance. Because disTempDict sorts its keys,
						// index 0 below is the nearest group, which may hold several tied enemies.
						dis = GridPathMapMono.GetInstance().DisStep_Weight(aPathNode, anOtherNode.Value,maxDis,maxWeight);

						if (disTempDict.ContainsKey(dis))
						{
							disList = disTempDict[dis] as List<int>;
						}
						else
						{
							disList = new List<int>();
							disTempDict.Add(dis, disList);
						}
						disList.Add(anOtherNode.Key);
					}
					// When there are no candidate enemies, this legion gets no target.
					if (null == disTempDict || 0 >= disTempDict.Count)
					{
						Logger.LogWarning("Search target failed!");
						continue;
					}

					disList = disTempDict.GetByIndex(0) as List<int>;
                    // The groups are cleared for the next legion, while disList still holds the
                    // nearest group.
                    disTempDict.Clear();

					// The first preference is the first nearest enemy not yet picked in this pass,
					// which is given level 0.
					bool hasFound = false;
					foreach( var disData in disList )
					{
						if (!otherSideNodeList.Contains(disData))
						{
							bIndex = disData;
							disIndex = 0;
							hasFound = true;
							break;
						}
                    }
					// When every nearest enemy is already picked, disDict is scanned from its
					// lowest key. The first listed enemy that is also among the nearest is taken,
					// and that bucket's key becomes its level, which spreads repeat picks across
					// tied enemies.
					if (!hasFound)
                    {
						for (int j = 0, len2 = disDict.Count; j < len2; ++j)
						{
							disIndexList = disDict.GetByIndex(j) as List<int>;
							foreach (var dataTmp in disIndexList)
							{
								if (disList.Contains(dataTmp))
								{
									bIndex = dataTmp;
									disIndexList.Remove(aIndex);
									disIndex = Convert.ToInt32(disDict.GetKey(j));
									hasFound = true;
									break;
								}
							}
							if (hasFound)
							{
								break;
							}
						}
                    }
					// The picked enemy is filed one level higher. Example: two player legions
					// share enemy 7 as their only nearest enemy. The first takes 7 at level 0 and
					// files it under 1. The second finds 7 already picked, finds it in bucket 1,
					// and files it under 2.
					disIndex = disIndex + 1;
					if (disDict.ContainsKey(disIndex))
                    {
						disIndexList = disDict[disIndex] as List<int>;
                    }
                    else
                    {
						disIndexList = new List<int>();
						disDict.Add(disIndex, disIndexList);
                    }
					disIndexList.Add(bIndex);
                    if( !otherSideNodeList.Contains(bIndex) )
                    {
						otherSideNodeList.Add(bIndex);
                    }

                    // Team keys equal GetID() because SetTeamDic keys by it. A choice already
                    // stored for this legion takes precedence over the computed one.
                    aIndex = Convert.ToInt32(sortListDict.GetByIndex(i));
                    TeamBase aTeamBase = teamBaseDic[aIndex];
                    TeamBase bTeamBase = otherTeamBaseDic[bIndex];
                    if (chooseMap.ContainsKey(aTeamBase.GetID()))
                    {
                        continue;
                    }
                    chooseMap.Add(aTeamBase.GetID(), bTeamBase.GetID());
                }

			}
			               
            // Drawing uses the shared player map, so choices filled in above persist and are
            // visible to GetTargetId.
            ShowChooseAssist(side, chooseMap);
        }

        /// <summary>
        /// Destroys every arrow object and empties the table, but keeps the table itself for reuse.
        /// </summary>
        private void ClearChooseAssist()
        {
            if (null == targetArrowDic) { return; }
            foreach(var target in targetArrowDic )
            {
                if (null == target.Value)
                {
                    continue;
                }
                GameObject.Destroy(target.Value);
            }
            targetArrowDic.Clear();
        }

        /// <summary>
        /// Creates one arrow for each entry whose legion is on the given side and whose target is
        /// on the other side. Entries with an unknown id, or whose legion has no center flag, are
        /// skipped with a warning.
        /// </summary>
        private void ShowChooseAssist(EPlayerSide side, Dictionary<int, int> map)
        {
            if (null == map)
            {
                Logger.LogWarning(" Assist map is Null! ");
                return;
            }


			if (null == assistAsset){
				assistAsset = IResFact.Inst().LoadAssetImmediately(TargetArrowPrefabPath, true);
			}
			if (null == restrainAssist)
			{
				restrainAssist = IResFact.Inst().LoadAssetImmediately(TargetArrowPrefab_restrain, true);
			}
            // Earlier arrows are always destroyed before new ones are made, so arrows never pile
            // up across calls.
            if (null != targetArrowDic)
            {
                ClearChooseAssist();
            }
            else
            {
                targetArrowDic = new Dictionary<int, GameObject>();
            }

            EPlayerSide theOtherSide = ((side == EPlayerSide.ePlayerA) ? EPlayerSide.ePlayerB : EPlayerSide.ePlayerA);
            Dictionary<int, TeamBase> teamBaseDic = GetTeamBases(side);
            Dictionary<int, TeamBase> otherTeamBaseDic = GetTeamBases(theOtherSide);

            Vector3 srcPos;
            Vector3 targetPos;
            Vector3 centerPos;
            Vector3 fromToDir;
            float xScale;
            Quaternion quaterD;
			Vector3 srcErrorPos;
			GameObject assistGo;
            foreach( var data in map )
            {
                if (!teamBaseDic.ContainsKey(data.Key) || !otherTeamBaseDic.ContainsKey(data.Value))
                {
                    Logger.LogWarning("ShowChooseAssist key not found! ");
                    continue;
                }
				if (null == teamBaseDic[data.Key].GetCenterFlag())
				{
					Logger.LogWarning("teamBase data.value.GetCenterFlag is Null!");
					continue;
				}
				// The arrow starts at the center flag's GetTargetPosition(true) and ends at the
				// enemy legion's position.
				srcErrorPos = teamBaseDic[data.Key].GetCenterFlag().GetTargetPosition(true);
				srcPos = srcErrorPos;
				targetPos = otherTeamBaseDic[data.Value].GetPosition();
                // The arrow sits at the midpoint, is rotated so its local forward axis points at
                // the target, and is stretched along z to the full distance. Example: a source at
                // (0,0,0) and a target at (0,0,6) give center (0,0,3), an identity rotation and a
                // z scale of 6.
                centerPos = (srcPos + targetPos) * 0.5f;
                fromToDir = targetPos - srcPos;
                xScale = fromToDir.magnitude;
                quaterD = Quaternion.FromToRotation(Vector3.forward, fromToDir.normalized);
                // Create Assist
                Legion srcLegion = (Legion)teamBaseDic[data.Key];
                Legion targetLegion = (Legion)otherTeamBaseDic[data.Value];
                if (null == srcLegion || null == targetLegion)
                {
                    Logger.LogWarning(" wrong TeamBase type with key:" + data.Key);
                    continue;
                }
                
                // The arrow is registered under the legion id before the hero check, so it is
                // still drawn and later cleared when no hero is found.
                assistGo = GameObject.Instantiate(assistAsset.Asset, centerPos, quaterD) as GameObject;
                assistGo.transform.localScale = new Vector3(1, 1, xScale);
                targetArrowDic.Add(data.Key, assistGo);

                ITargetActor hero = srcLegion.GetHeroActor();
                if( null == hero )
                {
                    Logger.LogWarning(" wrong TeamBase type with hero is Null!");
                    continue;
                }
				// When the legion's flag object is more than 5 units from the arrow start, a
				// temporary object is placed at that start. DisCheckerCallBackMono on the arrow is
				// then started with OnHeroArrive, the flag object and the temporary object. An
				// existing component on the arrow is reused; otherwise one is added.
				GameObject srcCenterPosGo = srcLegion.GetFlagGameObject();
				if( null == srcCenterPosGo )
				{
					Logger.LogWarning("Legion Hero or centerFlag GameObject is Null!");
				}
				else if( Vector3.Distance(srcCenterPosGo.transform.position, srcErrorPos) > 5f)
				{
					assistGo.SetActive(false);
                    assistGo.SetActive(true);
					GameObject tempArrowGo = new GameObject("TempDisCheckTargetGo");
					tempArrowGo.transform.position = srcErrorPos;
					DisCheckerCallBackMono disCheckerCallBackMono = assistGo.GetComponent(typeof(DisCheckerCallBackMono)) as DisCheckerCallBackMono;
					if( null == disCheckerCallBackMono)
					{
						disCheckerCallBackMono = assistGo.AddComponent(typeof(DisCheckerCallBackMono)) as DisCheckerCallBackMono;
					}
					disCheckerCallBackMono.StartCheck( OnHeroArrive, srcCenterPosGo, tempArrowGo );
				}
            }


        }

        /// <summary>
        /// Callback passed to DisCheckerCallBackMono; it activates the arrow and destroys the
        /// temporary marker object created in ShowChooseAssist.
        /// </summary>
        private void OnHeroArrive(GameObject thisArrow, GameObject srcGo, GameObject targetGo)
        {
            Logger.LogWarning(" OnHeroArrive! ");
            if (null != thisArrow)
            {
                thisArrow.SetActive(true);
            }
            if (null != targetGo)
            {
                GameObject.Destroy(targetGo);
            }
        }

        /// <summary>
        /// Rebuilds the arrows; the automatic pass runs again only if the choice map is empty or
        /// its size differs from the team count.
        /// </summary>
        private void UpdateAssist()
        {
            ShowChooseAssist(true);
        }

        /// <returns> return null, while invalid side pass into</returns>
        private Dictionary<int, TeamBase> GetTeamBases(EPlayerSide side)
        {
            // ePlayerA reads the player table and ePlayerB the enemy table; either can still be
            // null before SetTeamBases has run.
            Dictionary<int, TeamBase> teamBaseDic = null;

            switch (side)
            {
                case EPlayerSide.ePlayerA:
                    teamBaseDic = playerTeamDic;
                    break;
                case EPlayerSide.ePlayerB:
                    teamBaseDic = enemyTeamDic;
                    break;
                default:
                    Logger.LogWarning(" ChooseTarget ShowChooseAssist side:" + side + " undefined! ");
                    break;
            }

            return teamBaseDic;
        }

        /// <summary>
        /// Works like GetTeamBases but creates the side's map on first use, so only an undefined
        /// side returns null.
        /// </summary>
        private Dictionary<int, int> GetChooseMap(EPlayerSide side)
        {
            Dictionary<int, int> chooseMap = null;
            switch (side)
            {
                case EPlayerSide.ePlayerA:
                    if (null == playerChooseMap)
                    {
                        playerChooseMap = new Dictionary<int, int>();
                    }
                    chooseMap = playerChooseMap;
                    break;
                case EPlayerSide.ePlayerB:
                    if (null == enemyChooseMap)
                    {
                        enemyChooseMap = new Dictionary<int, int>();
                    }
                    chooseMap = enemyChooseMap;
                    break;
                default:
                    Logger.LogWarning(" ChooseTarget ShowChooseAssist side:" + side + " undefined! ");
                    break;
            }
            return chooseMap;
        }

        /// <summary>
        /// Keys each team by GetID(). Null entries are skipped, and when an id repeats, the later
        /// team replaces the earlier one. Example: ids 1, 2, 1 leave two entries, with key 1
        /// holding the third team.
        /// </summary>
        private void SetTeamDic(ref Dictionary<int, TeamBase> teamDic, List<TeamBase> teams)
        {
            if (null == teams) { return; }

            teamDic = new Dictionary<int, TeamBase>();
            int aId = -1;
            for (int i = 0, iLen = teams.Count; i < iLen; ++i)
            {
                if (null == teams[i]) { continue; }
                aId = teams[i].GetID();
                if (teamDic.ContainsKey(aId))
                {
                    Logger.LogWarning(" Duplicate ID! " + aId);
                    teamDic[aId] = teams[i];
                }
                else
                {
                    teamDic.Add(aId, teams[i]);
                }
            }
        }


    }
}
