/*
 * Holds an activity table row with its validModules network data, and a stage activity row.
 */
using static ZensaRix.Db.activity_info;
using ZensaRix.NetWork;

namespace Welvavex.Logic.UData
{
    public class ActivityInfo
    {
		public activity_info_data info;
		public validModules      validInfo;
    }
	public class StageActivityInfo
	{
		public ZensaRix.Db.stage_activity_info.stage_activity_info_data stageInfoData;
	}
}
