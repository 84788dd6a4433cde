using System.Collections.Generic;
using UnityEngine;
using ZensaRix.Res;
using Welvavex.Logic.BattleTeam.Imple;
using Welvavex.Logic.Role.CoDef;
using Welvavex.Logic.Stage;
using Welvavex.Logic.UData;

namespace Welvavex.Logic.Role
{
    /// <summary>
    /// Role helpers: the battlefield's bounds (leftTop is the least x and greatest z, rightBottom
    /// the greatest x and least z), the speed factor of all roles, colours and sorting.
    /// </summary>
    public class RoleUtil
    {
        public static Vector3 leftTop = new Vector3(-100f, 0f, 100f);
        public static Vector3 rightBottom = new Vector3(100f, 0f, -100f);
        /// <summary>
        /// 全体加速: every role's move speed is multiplied by it.
        /// </summary>
        public static float Global_RoleSpeedUp = 1f;

        /// <summary>
        /// Keeps pos on the field (x and z); y is left as it is.
        /// </summary>
        public static Vector3 ClampRolePos(Vector3 pos, Vector3 aLeftTop, Vector3 aRightBottom)
        {
            pos.x = Mathf.Clamp(pos.x, Mathf.Min(aLeftTop.x, aRightBottom.x), Mathf.Max(aLeftTop.x, aRightBottom.x));
            pos.z = Mathf.Clamp(pos.z, Mathf.Min(aLeftTop.z, aRightBottom.z), Mathf.Max(aLeftTop.z, aRightBottom.z));
            return pos;
        }

        /// <summary>
        /// card_info.suits to a suit; anything out of range is no suit.
        /// </summary>
        public static ESuit GetRoleColorByInt(int suits)
        {
            if (suits <= (int)ESuit.eNone || suits >= (int)ESuit.eMax)
            {
                return ESuit.eNone;
            }
            return (ESuit)suits;
        }

        /// <summary>
        /// Least first by the given property; dead or missing members go last.
        /// </summary>
        public static void SortActorList(ref List<Soldier> actorList, EAttrProType proType)
        {
            if (null == actorList)
            {
                return;
            }
            actorList.Sort((a, b) => GetSortValue(a, proType).CompareTo(GetSortValue(b, proType)));
        }

        private static float GetSortValue(Soldier sol, EAttrProType proType)
        {
            if (null == sol || !sol.IsAlive() || null == sol.GetProperty())
            {
                return float.MaxValue;
            }
            Property pro = sol.GetProperty();
            switch (proType)
            {
                case EAttrProType.eHealth: return pro.mHealth;
                case EAttrProType.ePh_Atk: return pro.mPhAtk;
                case EAttrProType.ePh_Def: return pro.mPhDef;
                case EAttrProType.eMg_Atk: return pro.mMgAtk;
                case EAttrProType.eMg_Def: return pro.mMgDef;
                case EAttrProType.eMoveSpeed: return pro.moveSpeed;
                case EAttrProType.eAttackSpeed: return pro.attackSpeed;
            }
            return pro.mHealth;
        }

        /// <summary>
        /// Queues the role models of the scripted first battle (both of its forms) for preloading.
        /// </summary>
        public static void PreLoadRole_Perform()
        {
            Dictionary<int, List<PveFormInfoData>> formDic = LocalUserData.GetInstance().pveFormDatasDic;
            PreLoadRoles(formDic, StageBattle_Perform.performPlayer, false);
            PreLoadRoles(formDic, StageBattle_Perform.performEnemy, true);
        }

        private static void PreLoadRoles(Dictionary<int, List<PveFormInfoData>> formDic, int formId, bool enemy)
        {
            List<PveFormInfoData> forms;
            if (null == formDic || !formDic.TryGetValue(formId, out forms) || null == forms)
            {
                return;
            }
            foreach (PveFormInfoData data in forms)
            {
                if (null == data)
                {
                    continue;
                }
                if (null != data.heroInfo)
                {
                    LoadMgrFact.Inst().AddRes(ELoaderType.eLoadComRes, data.heroInfo.avatar_name + (enemy ? "_enemy" : string.Empty), null);
                }
                if (null != data.armyInfo)
                {
                    LoadMgrFact.Inst().AddRes(ELoaderType.eLoadComRes, data.armyInfo.avatar_name + (enemy ? "_enemy" : string.Empty), null);
                }
            }
        }
    }
}
