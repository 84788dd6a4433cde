/*
 * Team member whose flag type is always the soldier flag, created either directly or through a
 * static factory.
 */
using Welvavex.Logic.Role.Imple;
using UnityEngine;

namespace Welvavex.Logic.BattleTeam.Imple
{
    public class Soldier : TeamMember
    {
        public Soldier(Team aOurTeam,
                            int aRoleType)
            : base(aOurTeam, aRoleType, EFlagType.eSoldier)
        {          
        }
        /// <summary>
        /// Returns a new instance on each call; nothing is cached or reused.
        /// </summary>
        public static Soldier CreateInstance(Team aOurTeam,
                                                  int aRoleType)
        {
            return new Soldier(aOurTeam, aRoleType);
        }
    }
}
