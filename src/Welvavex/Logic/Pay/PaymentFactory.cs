namespace Welvavex.Logic.Pay
{
    /// <summary>
    /// Hands out the one payment of the game, made on first use.
    /// </summary>
    public class PaymentFactory
    {
        private static PaymentBase inst = null;

        public static PaymentBase GetInstance()
        {
            if (null == inst)
            {
                inst = new Payment_None();
            }
            return inst;
        }
    }
}
