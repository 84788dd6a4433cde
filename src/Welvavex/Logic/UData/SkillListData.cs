/*
 * Wraps a skill list row. PassiveSkill holds a formula, lists of card and force_plus values, and
 * total_plus, which starts at zero.
 */
using static ZensaRix.Db.skill_list;
using System.Collections.Generic;

namespace Welvavex.Logic.UData
{
    public class SkillListData
    {
        public ZensaRix.Db.skill_list.skill_list_data skillData;
    }

    public class PassiveSkill
    {
        public int formula;
        public List<int> card=new List<int>();
        public List<int> force_plus = new List<int>();
        public int total_plus=0;
    }

}
