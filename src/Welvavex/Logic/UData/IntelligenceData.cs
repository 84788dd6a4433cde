/*
 * Grid cell user data that carries one networked PVP history record.
 */
using ZensaRix.NetWork;

namespace Welvavex.Logic.UData
{
	public class IntelligenceData : GridContentUserData
	{
		public pvpHistory Intelligence_data;
	}
}
