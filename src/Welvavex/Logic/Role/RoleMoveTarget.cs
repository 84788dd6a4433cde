/*
 * Resolves where a role should move. A screen point takes precedence; Vector3.up in
 * screenTargetPos means no screen point is set. When a screen point is set, it is passed to
 * MathUtil.ScreenPos2GroundPos, which writes worldTargetPos, and any followed GameObject is
 * dropped. Otherwise a non-null targetGo supplies its position, and failing both, the last stored
 * world point is used. The result always goes through RoleUtil.ClampRolePos with leftTop and
 * rightBottom. Clear resets both markers but keeps worldTargetPos.
 */
using ZensaRix.Util;
using UnityEngine;

namespace Welvavex.Logic.Role
{
    public class RoleMoveTarget
    {
        public GameObject targetGo;     //如果 targetGo 非null则为追踪 , 反之为移动到某点             
        public Vector3 worldTargetPos;  //  非追踪目标点
        public Vector3 screenTargetPos;   //点击点与 walkpoint 点 , 默认为（0，1，0） 不会使用的值

        public RoleMoveTarget()
        {
            screenTargetPos = Vector3.up;
        }

        public Vector3 GetTargetWorldPos()
        {
            if (Vector3.up != screenTargetPos)
            {
                MathUtil.ScreenPos2GroundPos(screenTargetPos, out worldTargetPos);
                if (null != targetGo)
                {
                    targetGo = null;
                }

            }
            else if (null != targetGo)
            {
                worldTargetPos = targetGo.transform.position;
            }
            return ClampPos(worldTargetPos);
        }

        public void Clear()
        {
            screenTargetPos = Vector3.up;
            targetGo = null;
        }

        Vector3 ClampPos(Vector3 targetPos)
        {
            return RoleUtil.ClampRolePos(targetPos, RoleUtil.leftTop, RoleUtil.rightBottom);
        }
    }
}
