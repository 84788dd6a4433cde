/*
 * Wraps a gloryFormUpdate built from a hero hp alone, from a card's energy and hp, or taken as
 * given.
 */
using ZensaRix.NetWork;

namespace Welvavex.Logic.UData
{
	public class CardBattleStatus
	{
		public gloryFormUpdate gForm;
		
		public CardBattleStatus(int hp)
		{
			gForm = new gloryFormUpdate();
			gForm.hero_hp = hp;
		}
		
		public CardBattleStatus(gloryCard gCard)
		{
			gForm = new gloryFormUpdate();
			gForm.energy = gCard.energy;
			gForm.hero_hp = gCard.hp;
		}
		
		public CardBattleStatus(gloryFormUpdate aForm)
		{
			gForm = aForm;
		}
	}
}
