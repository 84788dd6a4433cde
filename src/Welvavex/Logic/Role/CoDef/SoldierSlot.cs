/*
 * Holds battle setup data. CalPropertyParam is a plain holder of eight integers, set once through
 * its constructor. SoldierSlot keeps formation numbers: positions per flag, slot widths per
 * soldier type, per-team counts and a team distance. RolePrefabName builds prefab name strings
 * from a shared prefix and suffix. CAttackPriority fills per-career attack preference tables in
 * its static constructor on first access. Apart from CalPropertyParam, all of this state is
 * public, static and writable.
 */
using ZensaRix.Db;
using ZensaRix.Util;
using Welvavex.Logic.Role.CoDef;
using System.Collections.Generic;
namespace Welvavex.Logic.Role.CoDef
{
    public class CalPropertyParam
    {
        public int level;
        public int grade;
        public int quality;
        public int star;
        public int card_id;
        public int roleType;
        public int legionId;
        public int teamId;

        /// <summary>
        /// Arguments arrive in the order level, grade, quality, star, card id, role type, legion,
        /// team. ToString prints them in nearly the reverse order.
        /// </summary>
        public CalPropertyParam(int aLevel, int aGrade, int aQuality, int aStar, int aCardId, int aRoleType, int aLegionId, int aTeamId)
        {
            level = aLevel;
            grade = aGrade;
            quality = aQuality;
            star = aStar;
            card_id = aCardId;
            roleType = aRoleType;
            legionId = aLegionId;
            teamId = aTeamId;
        }

        public override string ToString()
        {
            // Builds one debug line with no separators between entries. The card_id and level
            // labels have no colon, so their values follow the name directly. For example, teamId
            // 3 and legionId 1 start the text as "TeamId:3legionId:1".
            return "TeamId:" + teamId + "legionId:" + legionId + "roleType:" + roleType + "card_id" + card_id
                   + "star:" + star + "quality:" + quality + "grade:" + grade + "level" + level;
        }
    }

    public static class SoldierSlot
    {
        #region 士兵布阵

        public static int soldierSlotNumsEachFlag = 10;//每个旗帜上布的士兵数量

        #region 士兵占位
        //士兵布阵顺序参考顺序：武，骑，巨，医，盾，弓，狙

        public static int warrior_soldier_slot = 1;//战士占位

        /// <summary>
        /// Knights, giants and shields have a slot width of 2, and the other types have 1. These
        /// are writable statics, so any code can change them at runtime.
        /// </summary>
        public static int knight_soldier_slot = 2;//骑兵占位

        public static int giant_soldier_slot = 2;//巨人占位

        public static int doctor_soldier_slot = 1;//医生占位

        public static int shield_soldier_slot = 2;//盾兵占位

        public static int archer_soldier_slot = 1;//弓兵占位

        public static int sniper_soldier_slot = 1;//狙击手占位

        #endregion

        #region 每个部队兵种布阵数量

        /// <summary>
        /// Per-team counts for each soldier type. Warriors are set to 100, and every other type is
        /// between 5 and 10.
        /// </summary>
        public static int warriors_each_team = 100;//每个队伍战士的数量
        public static int knights_each_team = 5;//每个队伍骑兵的数量
        public static int giants_each_team = 5;//每个队伍巨人的数量
        public static int doctors_each_team = 10;//每个队伍医生的数量
        public static int shields_each_team = 5;//每个队伍盾兵的数量
        public static int archers_each_team = 10;//每个队伍弓兵的数量
        public static int snipers_each_team = 10;//每个队伍狙击手的数量
        #endregion

        #endregion

        #region 士兵

        #region 士兵占位
        //士兵占位
        public static int ch_s7 = 1;//狙击手占位


        #endregion

        #region 战斗编排用
        public static float team_dis = 10f;
        #endregion
        #endregion
    }

}

/// <summary>
/// 配表用
/// </summary>
namespace Welvavex.Logic.Role.CoDef
{
    /// <summary>
    /// Static initializers run in textual order, so prefix and suffix must stay above the names
    /// built from them. If they were moved below, they would still be null during concatenation,
    /// and ch_c2 would come out as "C2" instead of "CH_C2_2D". The names are built once, so
    /// changing prefix later does not rename them. ch_d5 and ch_c7 append "_3D" instead of the
    /// suffix.
    /// </summary>
    public static class RolePrefabName
    {
        public static string tempPrefabName = string.Empty;

        public static string prefix = "CH_";
        public static string suffix = "_2D";

        #region 兵种
        /// 战士
        public static string ch_c2 = prefix + "C2" + suffix;
        /// 法师
        public static string ch_s2 = prefix + "S2" + suffix;
        /// 盾兵
        public static string ch_s3 = prefix + "S3" + suffix;
        /// 弓兵
        public static string ch_c3 = prefix + "C3" + suffix;
        /// 骑士
        public static string ch_d3 = prefix + "D3" + suffix;
        /// 巨人
        public static string ch_d5 = prefix + "D5" + "_3D";
        /// 医生
        public static string ch_h3 = prefix + "H3" + suffix;
        /// 殿堂武士
        public static string ch_s4 = prefix + "S4" + suffix;
        /// 骑兵
        public static string ch_d6 = prefix + "D6" + suffix;
        /// 狙击手
        public static string ch_s6 = prefix + "S6" + suffix;
        /// 战士
        public static string ch_c6 = prefix + "C6" + suffix;
        /// 盾兵
        public static string ch_c7 = prefix + "S7" + "_3D";
        #endregion

        public static string giant = string.Empty;
    }

    /// <summary>
    /// 兵种攻击优先级;
    /// </summary>
    public static class
        CAttackPriority
    {
        //职业优先级
        static public Dictionary<ESoldierCarceer, Dictionary<ESoldierCarceer, int>> priority;
        //默认战士职业优先级
        static public Dictionary<ESoldierCarceer, int> Warrior_AttackPri;
        //默认法师职业优先级
        static public Dictionary<ESoldierCarceer, int> Master_AttackPri;
        // 默认弓箭兵职业优先级
        static public Dictionary<ESoldierCarceer, int> Archor_AttackPri;
        // 默认盾兵职业优先级
        static public Dictionary<ESoldierCarceer, int> Shield_AttackPri;
        // 默认无优先级
        static public Dictionary<ESoldierCarceer, int> None_AttackPri;

        /// <summary>
        /// Runs once before any member of the class is first used. It builds one table per attacker
        /// career and registers each table under priority. Matching the comments, each attacker's
        /// favoured targets get the smallest values (0, then 1), and eNone is always -1.
        /// Dictionary.Add throws on a repeated key, so a duplicated entry here would fail type
        /// initialization and leave the whole class unusable.
        /// </summary>
        static CAttackPriority()
        {
            priority = new Dictionary<ESoldierCarceer, Dictionary<ESoldierCarceer, int>>();
            Warrior_AttackPri = new Dictionary<ESoldierCarceer, int>();
            Master_AttackPri = new Dictionary<ESoldierCarceer, int>();
            Archor_AttackPri = new Dictionary<ESoldierCarceer, int>();
            Shield_AttackPri = new Dictionary<ESoldierCarceer, int>();
            None_AttackPri = new Dictionary<ESoldierCarceer, int>();
            // 战士偏向攻击战士、高血量兵种
            Warrior_AttackPri.Add(ESoldierCarceer.eNone, -1);
            // Warrior row: warrior 0, mage 1, archer 2, shield 3. The warrior target named as
            // favoured in the comment carries 0.
            Warrior_AttackPri.Add(ESoldierCarceer.eWarrior, 0);
            Warrior_AttackPri.Add(ESoldierCarceer.eMaster, 1);
            Warrior_AttackPri.Add(ESoldierCarceer.eArchor, 2);
            Warrior_AttackPri.Add(ESoldierCarceer.eShiled, 3);
            // 法师偏向攻击盾兵、弓兵
            Master_AttackPri.Add(ESoldierCarceer.eNone, -1);
            Master_AttackPri.Add(ESoldierCarceer.eShiled, 0);
            Master_AttackPri.Add(ESoldierCarceer.eArchor, 1);
            Master_AttackPri.Add(ESoldierCarceer.eMaster, 2);
            Master_AttackPri.Add(ESoldierCarceer.eWarrior, 3);
            // 弓兵偏向攻击法师、盾兵
            Archor_AttackPri.Add(ESoldierCarceer.eNone, -1);
            Archor_AttackPri.Add(ESoldierCarceer.eMaster, 0);
            Archor_AttackPri.Add(ESoldierCarceer.eShiled, 1);
            Archor_AttackPri.Add(ESoldierCarceer.eWarrior, 2);
            Archor_AttackPri.Add(ESoldierCarceer.eArchor, 3);
            // 盾兵偏向攻击弓兵、战士
            Shield_AttackPri.Add(ESoldierCarceer.eNone, -1);
            Shield_AttackPri.Add(ESoldierCarceer.eArchor, 0);
            Shield_AttackPri.Add(ESoldierCarceer.eWarrior, 1);
            Shield_AttackPri.Add(ESoldierCarceer.eShiled, 2);
            Shield_AttackPri.Add(ESoldierCarceer.eMaster, 3);
            //无效兵种
            None_AttackPri.Add(ESoldierCarceer.eNone, -1);
            None_AttackPri.Add(ESoldierCarceer.eMaster, -1);
            None_AttackPri.Add(ESoldierCarceer.eShiled, -1);
            None_AttackPri.Add(ESoldierCarceer.eWarrior, -1);
            None_AttackPri.Add(ESoldierCarceer.eArchor, -1);

            // Each row is registered by reference, so editing Warrior_AttackPri also changes
            // priority[eWarrior]. Lookups use the form priority[attacker][target]. Every row holds
            // the same five careers, and any other key read through the indexer throws
            // KeyNotFoundException.
            priority.Add(ESoldierCarceer.eWarrior, Warrior_AttackPri);
            priority.Add(ESoldierCarceer.eMaster, Master_AttackPri);
            priority.Add(ESoldierCarceer.eArchor, Archor_AttackPri);
            priority.Add(ESoldierCarceer.eShiled, Shield_AttackPri);
            priority.Add(ESoldierCarceer.eNone, None_AttackPri);
       }
    }
}
