/*
 * Holds one player detail record. It is created empty, so it is not null until it is replaced.
 */
using ZensaRix.NetWork;

namespace Welvavex.Logic.UData
{
	public class PlayerDottRankInfo
	{
		private playerDetailShow mDetailShow = new playerDetailShow();
	    
		public playerDetailShow detailShow
		{
		    get { return mDetailShow; }
		    set { mDetailShow = value; }
		}
	}
}
