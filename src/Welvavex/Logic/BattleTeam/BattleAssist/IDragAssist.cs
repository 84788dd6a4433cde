/*
 * Shows or hides a drag assist line per side, and shuts down.
 */
using Welvavex.Logic.CoDef;

namespace Welvavex.Logic.BattleTeam.BattleAssist
{
    public interface IDragAssist
    {
        void ShowDragAssistLine(bool show, EPlayerSide side);
        void ShutDown();
    }
}
