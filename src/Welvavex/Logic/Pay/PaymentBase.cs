using System.Collections.Generic;
using ZensaRix.Db;
using ZensaRix.Event;
using ZensaRix.Plat;

namespace Welvavex.Logic.Pay
{
    /// <summary>
    /// The shop's products and the purchase request. Start (after the static data is loaded)
    /// makes one Product per shop_info_ios row, grouped by tab; GetProductsbyTab hands out a new
    /// list each time, since the pay screens add to and sort what they get. Buy passes the
    /// platform's buy data on to the platform.
    /// </summary>
    public class PaymentBase
    {
        private Dictionary<int, List<Product>> productsByTab = new Dictionary<int, List<Product>>();

        public virtual void Start()
        {
            productsByTab.Clear();
            foreach (shop_info_ios.shop_info_ios_data row in shop_info_ios.dataList)
            {
                Product p = new Product();
                p.data = row;
                List<Product> list = null;
                if (!productsByTab.TryGetValue(row.tab, out list))
                {
                    list = new List<Product>();
                    productsByTab.Add(row.tab, list);
                }
                list.Add(p);
            }
        }

        public virtual List<Product> GetProductsbyTab(int tab)
        {
            List<Product> list = null;
            productsByTab.TryGetValue(tab, out list);
            return null != list ? new List<Product>(list) : new List<Product>();
        }

        public virtual void Buy(EventDataBase sendData)
        {
            PlatformFactory.GetInstance().PaymentRequest(sendData, null);
        }

        public virtual void Shutdown()
        {
            productsByTab.Clear();
        }
    }
}
