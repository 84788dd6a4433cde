/*
 * Decides whether an active skill can be used now, from its skill data and the caster's legion.
 */
using System.Collections.Generic;

namespace Welvavex.Logic.Skill.Impl
{
    public class SkillEnableJudge
    {

        public SkillEnableJudge()
        {
        }
        //主动技能批判，返回是否可用
        public static bool EnableUse(SkillCommonData data)
        {
            // No skill or no skill config means the skill is unusable.
            if (data == null || data.data == null) return false;
            if (data.heroLegion != null) //普通释放技能
            {
                global::Welvavex.Logic.BattleTeam.ILegion legion = data.heroLegion as global::Welvavex.Logic.BattleTeam.ILegion;
                // With a legion, the real energy must reach skill_point, and an active-passive
                // skill also needs M_NormalSkill.Filter to return at least one entry.
                float energy = legion.GetRealEnergy();
                if (energy< data.data.skill_point) return false;
                if (data.data.skill_type == (int)global::Welvavex.Client.Skill.ESkillType.eActivePassive)
                {
                    List<object> result = M_NormalSkill.Filter(data);
                    if (null == result || 0 >= result.Count) return false;
                }
            }
            else //被动技能机关使用
            {
                // Without a legion, only the statue active-passive type is checked, by the same
                // Filter test; other types are usable.
                if (data.data.skill_type == (int)global::Welvavex.Client.Skill.ESkillType.eStatueActivePassive)
                {
                    List<object> result = M_NormalSkill.Filter(data);
                    if (null == result || 0 >= result.Count) return false;
                }
            }

            return true;
        }
    }
}
