/*
 * Tower press payload, tagged eTower, carrying a role_info table row.
 */
using static ZensaRix.Db.role_info;

namespace Welvavex.Logic.UI.MonoHandler
{
    public class PressParaTower : PressParaCard
    {
        public role_info_data _data;

        public PressParaTower(){
            item_type = UData.EIDType.eTower;
        }
    }
}
