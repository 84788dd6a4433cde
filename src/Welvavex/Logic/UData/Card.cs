/*
 * Playing cards encoded as rank times ten plus a suit digit: spades 4, hearts 3, clubs 2, diamonds
 * 1, with ace as rank 14 and jack, queen, king as 11, 12, 13. For example eSpadesA is 14*10+4 =
 * 144 and eDiamond10 is 10*10+1 = 101.
 */
namespace Welvavex.Logic.UData
{
    public enum Card
    {
        eNone = -1,

        /// <summary>
        /// The eN members are the negatives of their cards, e.g. eNSpades11 = -114 = -eSpadesJ;
        /// five exist, two of them spades, and none collides with eNone at -1.
        /// </summary>
        eNSpades11 = -114,
        eNSpades9 = -94,
        eSpadesA = 144,
        eSpades2 = 24,
        eSpades3 = 34,
        eSpades4 = 44,
        eSpades5 = 54,
        eSpades6 = 64,
        eSpades7 = 74,
        eSpades8 = 84,
        eSpades9 = 94,
        eSpades10 = 104,
        eSpadesJ = 114,
        eSpadesQ = 124,
        eSpadesK = 134,

        eNHeart7 = -73,
        eHeartA = 143,
        eHeart2 = 23,
        eHeart3 = 33,
        eHeart4 = 43,
        eHeart5 = 53,
        eHeart6 = 63,
        eHeart7 = 73,
        eHeart8 = 83,
        eHeart9 = 93,
        eHeart10 = 103,
        eHeartJ = 113,
        eHeartQ = 123,
        eHeartK = 133,

        eNClub5 = -52,
        eClubA = 142,
        eClub2 = 22,
        eClub3 = 32,
        eClub4 = 42,
        eClub5 = 52,
        eClub6 = 62,
        eClub7 = 72,
        eClub8 = 82,
        eClub9 = 92,
        eClub10 = 102,
        eClubJ = 112,
        eClubQ = 122,
        eClubK = 132,

        eNDiamond3 = -31,
        eDiamondA = 141,
        eDiamond2 = 21,
        eDiamond3 = 31,
        eDiamond4 = 41,
        eDiamond5 = 51,
        eDiamond6 = 61,
        eDiamond7 = 71,
        eDiamond8 = 81,
        eDiamond9 = 91,
        eDiamond10 = 101,
        eDiamondJ = 111,
        eDiamondQ = 121,
        eDiamondK = 131,
    }
}
