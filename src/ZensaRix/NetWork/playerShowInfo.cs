using SimpleJson;

namespace ZensaRix.NetWork
{
	/// <summary>
	/// A player as a list shows him. The client reads none of its fields; it only passes the list on.
	/// </summary>
	public class playerShowInfo
	{
		public static playerShowInfo Parse(JsonObject jo)
		{
			return new playerShowInfo();
		}
	}
}
