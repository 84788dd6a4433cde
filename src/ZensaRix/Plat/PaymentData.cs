namespace ZensaRix.Plat
{
    /// <summary>
    /// What the JP purchase flow carries between its steps: the product being bought, the
    /// player's age group, birthday and monthly limit from the age check, and the order held
    /// while a minor confirms. Age_group 0 is unknown (no age registered yet).
    /// </summary>
    public class PaymentData
    {
        private static PaymentData inst = null;

        public static PaymentData GetInstance()
        {
            if (null == inst)
            {
                inst = new PaymentData();
            }
            return inst;
        }

        public string Product_id = string.Empty;
        public int Age_group = 0;
        public string Birthday = string.Empty;
        public double Limit = 0;
        public QuaviNex.Order Order = null;
    }
}
