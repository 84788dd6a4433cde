/*
 * Payment service contract: start and shut down, list products for a tab, and buy from an event
 * payload.
 */
using System.Collections.Generic;
using ZensaRix.Plat;
using ZensaRix.Event;

namespace Welvavex.Logic.Shop {
    public interface IPayment {
        void Start();
        void Shutdown();
        List<Product> GetProductsbyTab(int tab);
        void Buy(EventDataBase requestData);
    }
}
