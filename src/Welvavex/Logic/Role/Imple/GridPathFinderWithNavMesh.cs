/*
 * Moves a GameObject through a NavMeshAgent while claiming one cell of a shared grid map at a
 * time, using this object's hash code as the owner id. A caller attaches the root object, then
 * either teleports it with SetRootPos or sends it with SetDestination. Both first pick a cell the
 * map lets this owner use, searching in widening square rings around the target. The chosen cell
 * is claimed and the previous one released before the agent gets the cell's position. An optional
 * ring-search delegate can replace the built-in square scan, and Destroy releases the held cell.
 */
using ZensaRix.Util;

using UnityEngine;
using Logger = ZensaRix.Util.Logger;

namespace Welvavex.Logic.Role.Imple
{
    public class GridPathFinderWithNavMesh : IGridPathFinder
    {
        /// <summary>
        /// Largest ring radius, in cells, that FindClosestUnsedNode searches before giving up and
        /// returning null.
        /// </summary>
        const int MAX_DIS = 10;

        private GameObject goRoot = null;
        private NavMeshAgent navAgent = null;
        private GridPathNode curNode;
        /// <summary>
        /// Optional ring search; when unset, FindCloseLoop logs a warning and scans the square
        /// itself.
        /// </summary>
        private GridPathNode_GridMinDis mainFindLoop;

        /// <summary>
        /// Starts at Vector3.up so the first SetDestination never matches it and always issues a
        /// move.
        /// </summary>
        private Vector3 lastDestination = Vector3.up;

        public GridPathFinderWithNavMesh()
        {

        }

        public GridPathNode GetCurNode()
        {
            return curNode;
        }

        public GameObject GetGoRoot()
        {
            return goRoot;
        }

        public void AttachGoRoot(GameObject root)
        {
            this.goRoot = root;
        }

        public void DetachGoRoot()
        {
            this.goRoot = null;
        }

        public void Destroy()
        {
            if (curNode != null)
            {
                GridPathMapMono.GetInstance().ReleaseNode(this.curNode, GetHashCode());
            }
        }

        /// <summary>
        /// pos is passed by ref, so on return the caller holds the cell-snapped position actually
        /// chosen, not the one asked for.
        /// </summary>
        public void SetDestination(ref Vector3 pos)
        {
            if (null == goRoot)
            {
                Logger.LogWarning(GetType().ToString() + "SetDirection  goRoot is Null! ensure already Attach a GameObject!");
                return;
            }

            // The agent is fetched from goRoot on first use and cached; a later AttachGoRoot does
            // not refresh it.
            if (null == navAgent)
            {
                navAgent = goRoot.GetComponent(typeof(NavMeshAgent)) as NavMeshAgent;
                
                if(null == navAgent)
                {
                    Logger.LogWarning("GridPathFinderWithNavMesh GetComponent NavMeshAgent Failed form goRoot! ");
                    return;
                }
            }

            // Snaps the request to a usable cell near it, searched from goRoot's current position
            // with a minimum distance of 0.
            pos = FindClosestPos(pos, 0);

            // Repeating the same destination while the agent still has more than 0.2 units to go
            // does nothing, so per-frame calls don't restart the path; once it is close, the same
            // target is issued again.
            if (lastDestination == pos && navAgent.remainingDistance > 0.2f)
                return;

            lastDestination = pos;
            StartMove(pos);
        }

        /// <summary>
        /// Teleports the root onto the cell containing pos, keeping pos.y as the height.
        /// </summary>
        public void SetRootPos(Vector3 pos)
        {
            if (null == goRoot)
            {
                Logger.LogWarning(" SetRootPos GoRoot is Null! ");
                return;
            }

            GridPathNode newNode = GridPathMapMono.GetInstance().GetGridNodeByVector3(pos);
            // A usedBy of -1 marks a free cell: the old cell is released and the new one claimed
            // by this owner.
            if (newNode.usedBy == -1)
            {
                if(curNode != null)
                {
                    GridPathMapMono.GetInstance().ReleaseNode(curNode, GetHashCode());    
                }
                curNode = newNode;
                GridPathMapMono.GetInstance().UseNode(curNode, GetHashCode());
            }
            else if (GetHashCode() == newNode.usedBy)
            {
                curNode = newNode;    
            }
            else
            {
                // The cell belongs to another owner, so the two swap. The other owner is given
                // this finder's current cell, falling back to the cell under goRoot when none is
                // held yet, and this finder takes the requested one.
                Logger.LogMsg(" Exchange Node User! ");
                int newUser = newNode.usedBy;
                if (curNode == null)
                {
                    curNode = GridPathMapMono.GetInstance().GetGridNodeByVector3(goRoot.transform.position);
                }

                GridPathMapMono.GetInstance().ReleaseNode(curNode, GetHashCode());
                GridPathMapMono.GetInstance().ReleaseNode(newNode, newUser);

                GridPathMapMono.GetInstance().UseNode(curNode, newUser);
                curNode = newNode;
                GridPathMapMono.GetInstance().UseNode(this.curNode, GetHashCode());
            }

            goRoot.transform.position = GridPathMapMono.GetInstance().GetVector3ByNode(curNode, pos.y);
        }

        /// <summary>
        /// Returns a world position of a usable cell near targetPos, with the target's height. When
        /// the source is already within minDis cells and its own cell is free or ours, it stays
        /// where it is. Otherwise the cell is searched from the target outward toward the source;
        /// for example, source cell (7,3), target (2,3), minDis 2 tries cell (4,3) first.
        /// </summary>
        public Vector3 FindClosestPos(Vector3 srcPos, Vector3 targetPos, int minDis = 0)
        {
            // A negative minDis is treated as 0.
            if (0 > minDis)
            {
                minDis = 0;
            }

            // Returned only if no branch assigns a result; both branches below always do.
            Vector3 result = Vector3.up;

            int dis = GridPathMapMono.GetInstance().Distance(srcPos, targetPos);

            GridPathNode startNode = GridPathMapMono.GetInstance().GetGridNodeByVector3(srcPos);
            GridPathNode targetNode = GridPathMapMono.GetInstance().GetGridNodeByVector3(targetPos);

            if (dis <= minDis)
            {
                if(startNode.usedBy == -1 || GetHashCode() == startNode.usedBy)
                {
                    result = srcPos;
                }
                else
                {
                    // The source is close enough but its cell is held by someone else, so the
                    // search starts on the target cell itself (offset 0,0).
                    GridPathNode tmpNode = FindClosestUnsedNode(0, 0, startNode, targetNode, minDis);
                    result = GridPathMapMono.GetInstance().GetVector3ByNode(tmpNode, targetPos.y);
                }
            }
            else
            {
                // The offset from the target runs toward the source. Each axis is clamped to
                // minDis in magnitude when it exceeds minDis, keeping its sign. Example: minDis
                // 2 with deltaX -5 gives -2.
                int deltaX = startNode.x - targetNode.x;
                int deltaY = startNode.y - targetNode.y;

                if (Mathf.Abs(deltaX) > minDis)
                {
                    deltaX = deltaX > 0 ? minDis : -minDis;
                }

                if (Mathf.Abs(deltaY) > minDis)
                {
                    deltaY = deltaY > 0 ? minDis : -minDis;
                }
                GridPathNode tmpNode = FindClosestUnsedNode(deltaX, deltaY, startNode, targetNode, minDis);
                result = GridPathMapMono.GetInstance().GetVector3ByNode(tmpNode, targetPos.y);
            }

            return result;
        }

        /// <summary>
        /// The delegate is called with the target cell and a ring radius and should return a usable
        /// cell or null.
        /// </summary>
        public void SetMainFindCloseLoop(GridPathNode_GridMinDis mainLoop)
        {
            mainFindLoop = mainLoop;
        }

        #region private method

        /// <summary>
        /// Uses goRoot's current position as the source. Without an attached root it logs and
        /// returns Vector3.up.
        /// </summary>
        private Vector3 FindClosestPos(Vector3 targetPos, int minDis = 0)
        {
            if (null == goRoot)
            {
                Logger.LogWarning(GetType().ToString() + "FindClosestPos  goRoot is Null! ensure already AttachGoRoot!");
                return Vector3.up;
            }

            return FindClosestPos(goRoot.transform.position, targetPos, minDis);
        }

        /// <summary>
        /// Tries, in order: the cell at target plus delta; ring minDis around the target; then
        /// rings 1 through MAX_DIS, skipping the ring already tried. Example: minDis 2 tries the
        /// offset cell, ring 2, then rings 1, 3, 4 … 10. Returns null when all of them fail.
        /// </summary>
        private GridPathNode FindClosestUnsedNode(int deltaX, int deltaY, 
        	GridPathNode srcNode, GridPathNode targetNode, int minDis)
        {
            if(0 > minDis)
            {
                minDis = 0;
            }

            int tmpX = deltaX + targetNode.x;
            int tmpY = deltaY + targetNode.y;

            GridPathNode tmpNode = GridPathMapMono.GetInstance().GetNodeByIndex(tmpX, tmpY);
            // EnableUseNode decides usability for this owner id, so a cell this finder already
            // holds can be returned too.
            if (GridPathMapMono.EnableUseNode(tmpNode, GetHashCode()))
            {
                return tmpNode;
            }

            tmpNode = null;
            int firstMinDis = minDis;

            tmpNode = FindCloseLoop(targetNode, minDis);

            if (tmpNode != null)
            {
                return tmpNode;
            }
            
            minDis = 1;
            tmpNode = null;

            // Restarts at radius 1 and stops at the first ring that yields a cell or after
            // MAX_DIS.
            while (null == tmpNode && MAX_DIS >= minDis)
            {
                if (firstMinDis != minDis)
                {
                    tmpNode = FindCloseLoop(targetNode, minDis);
                }
                ++minDis;
            }

            return tmpNode;
        }

        /// <summary>
        /// Finds one usable cell at distance minDis around targetNode, through the delegate when
        /// set.
        /// </summary>
        private GridPathNode FindCloseLoop(GridPathNode targetNode, int minDis)
        {
            GridPathNode tmpNode = null;

            if (mainFindLoop != null)
            {
                tmpNode = mainFindLoop(targetNode, minDis);
            }
            else
            {
                Logger.LogWarning("Grid Path With NavMesh MainFindCloseLoop is Null!");
                // The fallback scans the whole square from offset (+minDis,+minDis) down to
                // (-minDis,-minDis), column by column, and returns the first usable cell. With
                // minDis 1 the order is (1,1),(1,0),(1,-1),(0,1) … (-1,-1); with minDis 0 only the
                // target cell is checked.
                for (int tmpX = minDis; tmpX >= -minDis; tmpX--)
                {
                    for (int tmpY = minDis; tmpY >= -minDis; tmpY--)
                    {
                        tmpNode = GridPathMapMono.GetInstance().GetNodeByIndex(tmpX 
                            + targetNode.x, tmpY + targetNode.y);
                        if (GridPathMapMono.EnableUseNode(tmpNode, GetHashCode()))
                        {
                            return tmpNode;
                        }
                        tmpNode = null;
                    }
                }
            }

            return tmpNode;
        }

        /// <summary>
        /// Moves the claim from the current cell to the cell under pos, then steers the agent to
        /// that cell's position at pos.y.
        /// </summary>
        private void StartMove(Vector3 pos)
        {
            int hashCode = GetHashCode();
            GridPathMapMono.GetInstance().ReleaseNode(this.curNode, hashCode);

            GridPathNode targetNode = GridPathMapMono.GetInstance().GetGridNodeByVector3(pos);
            // If the lookup fails the old cell has already been released, so this finder is left
            // holding no claim.
            if (null == targetNode)
            {
                Logger.LogWarning(" StartMove GetGridNodebyVector3 failed! ");
                return;
            }
            
            this.curNode = targetNode;
            GridPathMapMono.GetInstance().UseNode(this.curNode, hashCode);

            pos = GridPathMapMono.GetInstance().GetVector3ByNode(this.curNode, pos.y);
            if (null != navAgent)
            {
                navAgent.SetDestination(pos);
            }
        }

        #endregion
    }
}
