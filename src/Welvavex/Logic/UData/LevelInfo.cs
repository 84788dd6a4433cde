/*
 * Keeps one stage_info row in a private field.
 */
using static ZensaRix.Db.stage_info;

namespace Welvavex.Logic.UData
{
	public class LevelInfo
	{
	    private stage_info_data levelData;
	}
}
