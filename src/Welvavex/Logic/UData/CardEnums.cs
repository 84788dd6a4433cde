namespace Welvavex.Logic.UData
{
    /// <summary>
    /// all_cards_info.card_type: a hero card, a hero's soul stone (piece), a soldier card.
    /// </summary>
    public enum CardType
    {
        CARD = 1,
        SOULSTONE = 2,
        Soldier = 3,
    }

    /// <summary>
    /// card_list.has_card 0: only the hero's pieces (souls) are held, not the card.
    /// </summary>
    public enum ECardPieceStatus
    {
        eCardPiece = 0,
    }

    /// <summary>
    /// What the home reminders return: no red point, or a red point.
    /// </summary>
    public enum ERedPointRemind
    {
        eNoRemind = 0,
        eRedPointRemind = 1,
    }

    /// <summary>
    /// Positions, counted from 1, in a "year/month/day/hour/minute/second" time text.
    /// </summary>
    public enum ETimeFormatIndex
    {
        eYear = 1,
        eMonth,
        eDay,
        eHour,
        eMinute,
        eSecond,
    }

    /// <summary>
    /// EquipData.itemType of equipment built for a gain (a drawing's or material's whole and
    /// pieces, as MaterialData passes 2).
    /// </summary>
    public enum EQUIPTRIBE
    {
        E_GAIN = 2,
    }

    /// <summary>
    /// EquipData.itemType of equipment from the player's equipment list.
    /// </summary>
    public static class EIndenti
    {
        public const int eEquipListId = 1;
    }
}
