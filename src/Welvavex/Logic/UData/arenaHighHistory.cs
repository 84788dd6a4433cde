/*
 * Plain record of newRank, newMr, awardNum and mrc.
 */
namespace Welvavex.Logic.UData
{
	public class arenaHighHistory
	{
		public int newRank;
		public int newMr;
		public int awardNum;
		public int mrc;
	}
}
