/*
 * Declares a grid path finder bound to a root game object, with destination setting,
 * closest-position lookup and a nearest-node search that can be swapped out.
 */
using UnityEngine;
namespace Welvavex.Logic.Role
{
    /// <summary>
    /// Maps a target node and a minimum distance to a chosen node; installed through
    /// SetMainFindCloseLoop.
    /// </summary>
    public delegate GridPathNode GridPathNode_GridMinDis(GridPathNode targetNode, int minDis);

    public interface IGridPathFinder
    {
        GridPathNode GetCurNode();

        void AttachGoRoot(GameObject root);
        void DetachGoRoot();
        GameObject GetGoRoot();
        void Destroy();

        void SetDestination(ref Vector3 pos);
        /// <summary>
        /// Sets the root position directly, while SetDestination takes its position by ref.
        /// </summary>
        void SetRootPos(Vector3 pos);

        /// <summary>
        /// 根据源位置寻找最近目标位置
        /// </summary>
        /// <param name="srcPos">源位置</param>
        /// <param name="targetPos">目标位置</param>
        /// <param name="minDis">目标位置和最近源位置的距离</param>
        /// <returns>最近的目标位置</returns>
        Vector3 FindClosestPos(Vector3 srcPos, Vector3 targetPos, int minDis = 0);

        void SetMainFindCloseLoop( GridPathNode_GridMinDis mainLoop);
    }
}
