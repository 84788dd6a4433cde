using Welvavex.Logic.UData;

namespace Welvavex.Logic.UI.Frame
{
    /// <summary>
    /// Welfare tab of the team level race rewards; all its behaviour comes from WelfareAwardBase, picked by the tab
    /// type.
    /// </summary>
    public class TeamRushLevelFrame : WelfareAwardBase
    {
        public TeamRushLevelFrame(int id)
            : base(id)
        {
        }

        protected override TabType curtabType
        {
            get { return TabType.TeamRushLevel; }
        }
    }
}
