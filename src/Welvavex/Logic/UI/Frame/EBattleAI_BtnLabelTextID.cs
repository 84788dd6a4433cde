/*
 * Button label text ids for battle AI modes, fixed at 70020 to 70022.
 */
namespace Welvavex.Logic.UI.Frame
{
	public enum EBattleAI_BtnLabelTextID
	{
		eOffense = 70020,
		eDefense = 70021,
		eRaid = 70022
	}
}
