/*
 * Holds one networked arena history record.
 */
using ZensaRix.NetWork;

namespace Welvavex.Logic.UData
{
	public class ChallengeRecordData
	{
		 public arenaHistory arenahistory;
	}
}
