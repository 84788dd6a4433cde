/*
 * Welfare award frame that reports RechargeRebate as its tab type and leaves the rest to
 * WelfareAwardBase.
 */
namespace Welvavex.Logic.UI.Frame
{
	using Welvavex.Logic.UData;
	using UnityEngine;

	public class RechargeRebateFrame : WelfareAwardBase
	{
		protected override TabType curtabType
		{
			get
			{
				return TabType.RechargeRebate;
			}
		}

		public RechargeRebateFrame(int id) : base(id)
		{
		}
	}
}
