/*
 * Holds a card's list row together with its card info row.
 */
using static ZensaRix.Db.card_list;
using static ZensaRix.Db.card_info;

namespace Welvavex.Logic.UData
{
    public class CardListData
    {
        public ZensaRix.Db.card_list.card_list_data cardListData;
        public ZensaRix.Db.card_info.card_info_data cardInfoData;
    }
}
