/*
 * Pairs a rune list row with its rune info row and a useable flag.
 */
using static ZensaRix.Db.rune_info;
using static ZensaRix.Db.rune_list;

namespace Welvavex.Logic.UData
{
    public class RuneListData
    {
        public ZensaRix.Db.rune_list.rune_list_data runeListData;
        public ZensaRix.Db.rune_info.rune_info_data runeInfoData;
        public bool useable; 
    }
}
