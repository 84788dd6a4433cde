namespace Welvavex.Logic.UData
{
    /// <summary>
    /// The player's purchases as the server reports them: the days left on the month and week
    /// cards (login, updatePurchase, dateChangeUpdate). The server sends no list of bought
    /// products, only the purchase sums (LocalUserData.PurChaseInfo): a player who has bought
    /// diamonds has used up the first-purchase offers.
    /// </summary>
    public class UserBuyData
    {
        private static UserBuyData inst = null;

        public static UserBuyData GetInstance()
        {
            if (null == inst)
            {
                inst = new UserBuyData();
            }
            return inst;
        }

        public int MonthHasDay = 0;
        public int WeekHasDay = 0;

        /// <summary>
        /// True while nothing has been bought: the first-purchase button shows instead of the
        /// diamond one.
        /// </summary>
        public bool IsShowFirstBuy()
        {
            ZensaRix.NetWork.purchaseInfo info = LocalUserData.GetInstance().PurChaseInfo;
            return null == info || 0 >= info.diamonds;
        }

        public bool IsAlreadyBuyById(int shopId)
        {
            return !IsShowFirstBuy();
        }
    }
}
