using SimpleJson;

namespace ZensaRix.NetWork
{
	/// <summary>
	/// An award of the roulette. The client reads none of its fields; it only passes the list on.
	/// </summary>
	public class rouletteAward
	{
		public static rouletteAward Parse(JsonObject jo)
		{
			return new rouletteAward();
		}
	}
}
