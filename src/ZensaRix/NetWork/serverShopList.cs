using SimpleJson;

namespace ZensaRix.NetWork
{
	/// <summary>
	/// A slot of the server-wide shop. The client reads none of its fields; it only passes the list on.
	/// </summary>
	public class serverShopList
	{
		public static serverShopList Parse(JsonObject jo)
		{
			return new serverShopList();
		}
	}
}
