/*
 * Keeps one lazily created DragAssist, which is built without an Init step. ShutDown resets it and
 * clears the slot, so the next Inst call builds a new one.
 */
using Welvavex.Logic.BattleTeam.BattleAssist.Impl;

namespace Welvavex.Logic.BattleTeam.BattleAssist
{
    public class DragAssistFactory
    {
        private static IDragAssist instance;

        public static IDragAssist Inst()
        {
            if (null == instance)
            {
                instance = new DragAssist();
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
