/*
 * Soldier brain that spawns a weapon prefab at the target's position whenever its killer callback
 * fires. It gives the prefab a random yaw whose sign depends on which side of the target the role
 * stands, and records it on the role object. Its attack chain matches BrainArcher's.
 */
using System.Collections.Generic;
using ZensaRix.Res;
using ZensaRix.Event;
using UnityEngine;
using Welvavex.Logic.Role.Imple;
using Welvavex.Logic.Role.Brain.State.Action;
using Welvavex.Logic.BattleTeam.Imple;
using Welvavex.Logic.BattleTeam;
using Welvavex.Logic.Role.CoDef;



namespace Welvavex.Logic.Role.Brain
{
    public class BrainSniper : BrainSoldierBase
    {
        public BrainSniper()
        {

        }

        public override void Init(Team aOurTeam)
        {
            base.Init(aOurTeam);
            roleCommonCb.AttachOnIAmKillerCb(IAmKiller);
        }

        void IAmKiller()
        {

            // If the factory returns null, the handler spawns nothing.
            Object arrowObj = RolePrefabFactory.GetWeaponPrefab("Arrow2dwb", true);

            if (null != arrowObj)
            {
                // This is zero or positive when the role is at or right of the target on X. For
                // example, own x 5 and target x 2 gives 3.
                var target = roleCommonObj.go.transform.position.x - roleCommonParam.targetPos.x;


                // 1 - 45
                var angle = Random.Range(1.0f, 45.0f);


                // Mirrors the tilt by side. In the example above, 3 is at least 0, so a draw of 30
                // becomes -30.
                angle = target >= 0  ? -angle : angle;

                // The quaternion (0, sin a, 0, cos a) is a unit rotation about Y by 2a, so a draw
                // of -30 turns the object by -60 degrees. The spawn point is the target position,
                // not the role's own position.
                GameObject go = Object.Instantiate(arrowObj, roleCommonParam.targetPos, new Quaternion(0, Mathf.Sin(angle * Mathf.Deg2Rad), 0, Mathf.Cos(angle * Mathf.Deg2Rad))) as GameObject;
                // Keeps the spawned object on the role's deathNameList.
                roleCommonObj.deathNameList.Add(go);
            }           
        }

        protected override void BuildActionChainAttack(out List<ActionBase> actionList, out bool needLoop)
        {
            actionList = new List<ActionBase>();
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eJumpLabel, 0));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eSearchTarget, 2));// 计算角色的【目标】

            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eTraceMove, 3));// 追赶【目标】
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eAttack, 0));// 攻击
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eCheckTargetTeamDown, 0));//  检查目标是否死亡 有目标死亡停止追赶 查找新目标 死亡gonext1
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eJumpLabel, 1));
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eUnite, 0));




            needLoop = true;
        }

    }
}
