/*
 * Two plain holders with the same six integer grade fields, one for cards and one for roles. Both
 * constructors set every field to zero, which is also the C# default.
 */
namespace Welvavex.Logic.UData
{
    public class CardGradeInfo
    {
		public int value_grade;
		public int lv_grade;
		public int gold_grade;
		public int hpup_grade;
		public int atkup_grade;
		public int defup_grade;
		
		public CardGradeInfo()
		{
			value_grade  = 0;
			lv_grade     = 0;
			gold_grade   = 0;
			hpup_grade   = 0;
			atkup_grade  = 0;
			defup_grade  = 0;
		}
    }
	
    /// <summary>
    /// Mirrors CardGradeInfo field for field, but the two types are unrelated.
    /// </summary>
    public class RoleGradeInfo
    {
		public int value_grade;
		public int lv_grade;
		public int gold_grade;
		public int hpup_grade;
		public int atkup_grade;
		public int defup_grade;
		
		public RoleGradeInfo()
		{
			value_grade  = 0;
			lv_grade     = 0;
			gold_grade   = 0;
			hpup_grade   = 0;
			atkup_grade  = 0;
			defup_grade  = 0;
		}
    }
	
}
