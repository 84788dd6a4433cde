/*
 * Creates a new SkillMachine for the given side on each call; nothing is cached, so each caller
 * owns its machine.
 */
using ZensaRix.Event;
using Welvavex.Logic.CoDef;
using Welvavex.Logic.Skill;
using Welvavex.Logic.UI.Frame;
using Welvavex.Logic.Util;
using UnityEngine;
using ZensaRix.Util;

namespace Welvavex.Logic.BattleTeam
{
    public class SkillMachineFactory
    {
        public static SkillMachine CreateNewSKillMachine(EPlayerSide side)
        {
            return new  SkillMachine(side);
        }
    }
}
