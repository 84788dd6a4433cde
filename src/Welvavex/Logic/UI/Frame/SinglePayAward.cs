/*
 * Welfare award frame whose only change is reporting TabType.SinglePayAward as curtabType.
 */
namespace Welvavex.Logic.UI.Frame
{
	using Welvavex.Logic.UData;

	public class SinglePayAward : WelfareAwardBase
	{
		protected override Welvavex.Logic.UData.TabType curtabType
		{
			get{ return Welvavex.Logic.UData.TabType.SinglePayAward;}
		}
		public SinglePayAward(int id):base(id)
		{
		}
	}
}
