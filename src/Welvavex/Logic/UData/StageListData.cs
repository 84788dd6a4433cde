/*
 * Joins a stage info row with its PVE and PVP stage rows.
 */
using static ZensaRix.Db.stage_info;
using ZensaRix.Time;

namespace Welvavex.Logic.UData
{
    public class StageListData
    {
        public ZensaRix.Db.stage_info.stage_info_data stageInfoData;
        public ZensaRix.Db.pve_stage_list.pve_stage_list_data pveStageListData;
        public ZensaRix.Db.pvp_stage_list.pvp_stage_list_data pvpStageListData;
        public int outcomeStartTime = 0;
		
		/// <summary>
		/// Acts only when a PVP row is present. It zeroes outcome and refill_duration and records
		/// the reset time as seconds since startup, truncated to an int.
		/// </summary>
		public void ResetPvpOutcome()
		{
			if (pvpStageListData != null)
			{
				pvpStageListData.outcome = 0;
				pvpStageListData.refill_duration = 0;
				outcomeStartTime = (int)Clock.GetInstance().GetRealtimeSinceStartup();
			}
		}
    }
}
