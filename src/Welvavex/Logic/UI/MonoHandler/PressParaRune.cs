/*
 * Rune press payload, tagged eIDTypeRune, carrying a rune_info table row.
 */
using static ZensaRix.Db.rune_info;

namespace Welvavex.Logic.UI.MonoHandler
{
    public class PressParaRune : PressParaCard
    {
        public rune_info_data _data;

        public PressParaRune(){
            item_type = UData.EIDType.eIDTypeRune;
        }
    }
}
