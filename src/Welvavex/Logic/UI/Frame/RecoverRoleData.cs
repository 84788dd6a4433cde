/*
 * Frame record data that carries a role id and a tab number.
 */
namespace Welvavex.Logic.UI.Frame
{
	using Welvavex.Logic.Frame;

	public class RecoverRoleData : FrameRecData
	{
		public int id;

		public int tab;
	}
}
