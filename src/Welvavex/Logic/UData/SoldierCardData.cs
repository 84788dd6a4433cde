/*
 * Plain pair of a soldier card id and num.
 */
namespace Welvavex.Logic.UData
{
	public class SoldierCardData
	{
		public int id;
		public int num;
	}
}
