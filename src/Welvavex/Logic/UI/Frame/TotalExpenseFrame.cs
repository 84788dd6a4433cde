using Welvavex.Logic.UData;

namespace Welvavex.Logic.UI.Frame
{
    /// <summary>
    /// Welfare tab of the cumulative spending rewards; all its behaviour comes from WelfareAwardBase, picked by the tab
    /// type.
    /// </summary>
    public class TotalExpenseFrame : WelfareAwardBase
    {
        public TotalExpenseFrame(int id)
            : base(id)
        {
        }

        protected override TabType curtabType
        {
            get { return TabType.TotalExpense; }
        }
    }
}
