/*
 * Product_None is a Product subclass that adds no members or behavior.
 */
using ZensaRix.Plat;
using ZensaRix.Util;
using Welvavex.Logic.Pay;
namespace Welvavex.Logic.Pay
{
    public class Product_None : Product
    {
        public Product_None()
        {
        }
    }
}
