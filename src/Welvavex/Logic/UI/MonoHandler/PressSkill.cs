/*
 * Skill press payload built directly on PressParaBase. It holds a skill row, its extension, role
 * data and a skill index.
 */
using ZensaRix.Db;
using static ZensaRix.Db.skill_info;

namespace Welvavex.Logic.UI.MonoHandler
{
    public class PressSkill : PressParaBase
    {
         public skill_active_info_data_Extend extend;
         public skill_info_data skill;
         public Welvavex.Logic.UData.RoleData rd;
         public int skill_index;
    }
}
