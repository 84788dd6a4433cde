/*
 * Minimal contract for anything a skill can target: it reports whether it is alive.
 */
using Welvavex.Logic.Skill;
using ZensaRix.Db;
using Welvavex.Logic.BattleTeam;
using ZensaRix.Plat;
using Welvavex.Logic.Role;

namespace Welvavex.Logic.Skill.Impl {
    public interface SkillTarget {
        bool IsAlive();
    }
}
