using QuaviNex;
using Xunit;

namespace Welvavex.Tests
{
    /// <summary>
    /// A purchase result read through src/QuaviNex's own parsing (Order over the GGLVendor
    /// stand-in's MiniJSON and PluginObjectBase).
    /// </summary>
    public class QuaviNexPurchaseTests
    {
        [Fact]
        public void OrderReadsThePurchaseFieldsOfABuyReply()
        {
            string reply = "{\"purchase_id\":\"p-20150401-0001\",\"product_id\":\"jp.gem.120\","
                + "\"need_caution\":true,\"receipt\":\"receipt-\\\"a\\\"\",\"signature\":\"c2lnbmF0dXJl\"}";

            Order order = new Order(reply);

            Assert.Equal("p-20150401-0001", order.getPurchaseId());
            Assert.Equal("jp.gem.120", order.getProductId());
            Assert.True(order.getNeedCaution());
            Assert.Equal("receipt-\"a\"", order.getReceipt());
            Assert.Equal("c2lnbmF0dXJl", order.getSignature());
        }
    }
}
