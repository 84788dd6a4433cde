/*
 * Keeps one lazily created ChooseTarget and calls Init on creation so its event handlers are
 * registered. ShutDown tears that instance down and clears the slot, so the next Inst call builds
 * a fresh one.
 */
using Welvavex.Logic.BattleTeam.BattleAssist.Impl;

namespace Welvavex.Logic.BattleTeam.BattleAssist
{
    public class ChooseTargetFactory
    {
        private static IChooseTarget instance;

        public static IChooseTarget Inst()
        {
            if (null == instance)
            {
                instance = new ChooseTarget();
                instance.Init();
            }
            return instance;
        }

        public static void ShutDown()
        {
            if (null == instance) { return; }
            instance.ShutDown();
            instance = null;
        }
    }
}
