/*
 * Wraps one tve_stage_info row as grid cell user data and exposes its id and enemy type. A null
 * row returns -1 and eNone.
 */
using static ZensaRix.Db.tve_stage_info;
using UnityEngine;

namespace Welvavex.Logic.UData
{
    public class DottEnemyData : GridContentUserData
	{
	    private tve_stage_info_data tveStageInfo;

	    public DottEnemyData(tve_stage_info_data data)
	    {
	        tveStageInfo = data;
	    }

	    public int GetLevelIndex()
	    {
	        if (tveStageInfo == null)
	        {
	            return -1;
	        }

	        return tveStageInfo.id;
	    }

	    public EDottEnemyType GetEnemyType()
	    {
	        if (tveStageInfo == null)
	        {
	            return EDottEnemyType.eNone;
	        }

	        // The integer type is cast straight to the enum without a range check.
	        return (EDottEnemyType)tveStageInfo.type;
	    }

		/// <summary>
		/// Returns the raw row, which is null if the constructor was given null.
		/// </summary>
		public object GetData()
		{
			return tveStageInfo;
		}
	}
}
