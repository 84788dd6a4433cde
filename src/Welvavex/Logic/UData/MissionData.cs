/*
 * Grid entries for missions, each pairing a playerMission with a table row and a done flag. Quest
 * missions use quest_info rows, and daily ones use daily_reward_info rows.
 */
using static ZensaRix.Db.daily_reward_info;
using static ZensaRix.Db.quest_info;
using ZensaRix.NetWork;

namespace Welvavex.Logic.UData
{
	public class MissionData : GridContentUserData
	{
		public playerMission                     mission;
		public quest_info_data                   data;
	    public bool                              done;
	}
	
	public class DailyMissionData : GridContentUserData
	{
		public playerMission                     mission;
		public daily_reward_info_data            data;
	    public bool                              done;
	}
	
}
