using SimpleJson;

namespace ZensaRix.NetWork
{
	/// <summary>
	/// What changed with the player's VIP level. The client reads none of its fields.
	/// </summary>
	public class vipChange
	{
		public static vipChange Parse(JsonObject jo)
		{
			return new vipChange();
		}
	}
}
