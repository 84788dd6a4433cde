using Welvavex.Logic.UData;

namespace Welvavex.Logic.UI.Frame
{
    /// <summary>
    /// Welfare tab of the team (player) level rewards; all its behaviour comes from WelfareAwardBase, picked by the tab
    /// type.
    /// </summary>
    public class TeamLevelFrame : WelfareAwardBase
    {
        public TeamLevelFrame(int id)
            : base(id)
        {
        }

        protected override TabType curtabType
        {
            get { return TabType.TeamLevel; }
        }
    }
}
