/*
 * Shows or hides the grid map used while dragging, after first moving the grid line start point to
 * a corner that depends on the side.
 */
using ZensaRix.Event;
using ZensaRix.Util;
using Welvavex.Logic.CoDef;
using Welvavex.Logic.Util;
using UnityEngine;
using Welvavex.Logic.BattleTeam.BattleAssist;

namespace Welvavex.Logic.BattleTeam.BattleAssist.Impl
{
    public class DragAssist : IDragAssist
    {
        /// <summary>
        /// The start point for side ePlayerA is (0, 9); every other side uses (0, 0).
        /// </summary>
        private int ASideX = 0;
        private int ASideY = 9;

        /// <summary>
        /// Start Y from the previous call; the plane root is destroyed whenever it changes. It
        /// begins at 0, so the first call for ePlayerA destroys the plane root, while a first call
        /// for another side does not.
        /// </summary>
        private int curStartY = 0;
        public DragAssist()
        {
        }

        public void ShowDragAssistLine(bool show, EPlayerSide side)
        {
            if (EPlayerSide.ePlayerA == side)
            {
                GridPathMapMono.GetInstance().SetGridLineStartPoint(ASideX, ASideY);
                if (curStartY != ASideY)
                {
                    GridPathMapMono.GetInstance().DestroyPlaneRoot();
                }
                curStartY = ASideY;
            }
            else
            {
                GridPathMapMono.GetInstance().SetGridLineStartPoint(0, 0);
                if (curStartY != 0)
                {
                    GridPathMapMono.GetInstance().DestroyPlaneRoot();
                }
                curStartY = 0;
            }

            GridPathMapMono.GetInstance().ShowGridMap(show);
        }

        /// <summary>
        /// Resetting to 0 means the next ePlayerA call destroys the plane root again.
        /// </summary>
        public void ShutDown()
        {
            curStartY = 0;
        }
    }
}
