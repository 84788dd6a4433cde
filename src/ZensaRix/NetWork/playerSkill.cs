namespace ZensaRix.NetWork
{
	/// <summary>
	/// A team skill of the player and the cards in its slots.
	/// </summary>
	public class playerSkill
	{
		public int skill_id;
		public int skill_type;
		public int pos;
		public int active;
		public int card1;
		public int card2;
		public int card3;
		public int card4;
		public int card5;
	}
}
