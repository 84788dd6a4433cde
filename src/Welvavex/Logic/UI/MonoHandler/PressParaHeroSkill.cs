/*
 * Holds a single heroSkill and, unlike the card payloads, has no item_type.
 */
using Welvavex.Logic.UData;

namespace Welvavex.Logic.UI.MonoHandler
{
	public class PressParaHeroSkill : PressBase
	{
		public heroSkill hs;
	}
}
