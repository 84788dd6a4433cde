/*
 * Tracks move-arrow objects. Each arrow is an empty GameObject created here and stored in
 * arrowDic, with its source object, the move target it points to and its colour type.
 * StartOneArrowEffect creates and places an arrow and returns it; callers pass that same object
 * back to refresh, recolour, query or stop it. The arrow is placed at the midpoint between source
 * and target, turned toward the target. Placement is redone only when ReFreshArrowEffect is
 * called, not every frame.
 */
using System.Collections.Generic;
using UnityEngine;
using Welvavex.Logic.Role;

namespace Welvavex.Logic.BattleTeam
{
    /// <summary>
    /// Colour of a move arrow: free ground, aimed at a target legion, or out of range.
    /// </summary>
    public enum MoveArrowColorType
    {
        eFree = 0,
        eAim,
        eOutofRang,
    }

    /// <summary>
    /// 移动箭头光效: the arrows that show where a dragged legion goes, one per legion, laid from
    /// the legion's flag to its move target.
    /// </summary>
    public class MoveArrowEffectMgr
    {
        private class ArrowInfo
        {
            public GameObject srcGo;
            public RoleMoveTarget moveTarget;
            public MoveArrowColorType colorType = MoveArrowColorType.eFree;
        }

        private static MoveArrowEffectMgr instance;
        /// <summary>
        /// Keyed by the arrow object itself, so every lookup ignores an arrow that was not made
        /// here.
        /// </summary>
        private Dictionary<GameObject, ArrowInfo> arrowDic = new Dictionary<GameObject, ArrowInfo>();

        public static MoveArrowEffectMgr GetInstance()
        {
            if (null == instance)
            {
                instance = new MoveArrowEffectMgr();
            }
            return instance;
        }

        public void StartOneArrowEffect(GameObject srcGo, RoleMoveTarget moveTarget, out GameObject arrowGo)
        {
            arrowGo = new GameObject("MoveArrow");
            ArrowInfo info = new ArrowInfo();
            info.srcGo = srcGo;
            info.moveTarget = moveTarget;
            arrowDic[arrowGo] = info;
            // If srcGo or moveTarget is null, PlaceArrow returns early and the new arrow stays
            // where new GameObjects are created: the world origin.
            PlaceArrow(arrowGo, info);
        }

        public void ReFreshArrowEffect(RoleMoveTarget moveTarget, GameObject arrowGo)
        {
            ArrowInfo info;
            if (null == arrowGo || !arrowDic.TryGetValue(arrowGo, out info))
            {
                return;
            }
            // The new target replaces the stored one, and the arrow is placed again at once.
            info.moveTarget = moveTarget;
            PlaceArrow(arrowGo, info);
        }

        public void ChangeArrowMoveType(MoveArrowColorType colorType, GameObject arrowGo)
        {
            ArrowInfo info;
            if (null != arrowGo && arrowDic.TryGetValue(arrowGo, out info))
            {
                // Only the stored type changes; no shown code changes how the arrow object looks.
                info.colorType = colorType;
            }
        }

        public MoveArrowColorType GetArrowMoveType(GameObject arrowGo)
        {
            ArrowInfo info;
            if (null != arrowGo && arrowDic.TryGetValue(arrowGo, out info))
            {
                return info.colorType;
            }
            // An unknown or null arrow reads as eFree, the same value a fresh arrow starts with.
            return MoveArrowColorType.eFree;
        }

        public void StopArrowEffect(GameObject arrowGo)
        {
            if (null == arrowGo)
            {
                return;
            }
            // The object is destroyed even if it was never registered.
            arrowDic.Remove(arrowGo);
            Object.Destroy(arrowGo);
        }

        public void ReleaseAllArrowEffect()
        {
            // Destroy only marks objects for removal, and Clear runs after the loop, so the
            // dictionary is not changed while it is being enumerated.
            foreach (GameObject go in arrowDic.Keys)
            {
                if (null != go)
                {
                    Object.Destroy(go);
                }
            }
            arrowDic.Clear();
        }

        /// <summary>
        /// The arrow lies midway between the flag and the target and looks at the target.
        /// </summary>
        private void PlaceArrow(GameObject arrowGo, ArrowInfo info)
        {
            if (null == info.srcGo || null == info.moveTarget)
            {
                return;
            }
            Vector3 srcPos = info.srcGo.transform.position;
            Vector3 desPos = info.moveTarget.GetTargetWorldPos();
            arrowGo.transform.position = (srcPos + desPos) * 0.5f;
            // When source and target are the same point, the arrow sits on the target, and looking
            // toward its own position gives no direction, so the rotation is left as it was. For
            // example, source (0,0,0) and target (10,0,4) put the arrow at (5,0,2), facing toward
            // +x and +z.
            if (desPos != srcPos)
            {
                arrowGo.transform.LookAt(desPos);
            }
        }
    }
}
