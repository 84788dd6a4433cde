/*
 * Grid cell user data for a hero skill slot. The three-argument constructor leaves unlock false.
 */
namespace Welvavex.Logic.UData
{
	public class heroSkill : GridContentUserData
	{
		
		public int index;
		public int skill_id;
		public int skill_level;
		public bool unlock;
		public heroSkill(){
		}
		
		public heroSkill(int aIdx, int aSkillId, int aSkillLevel)
		{
			index         = aIdx;
			skill_id      = aSkillId;
			skill_level   = aSkillLevel;
		}
	}
}
