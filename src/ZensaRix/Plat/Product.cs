/*
 * A shop item carried as grid content, holding its shop_info_ios row in data.
 */
using UnityEngine;

namespace ZensaRix.Plat
{
    public class Product : GridContentUserData
    {
        public Product()
        {

        }
        public ZensaRix.Db.shop_info_ios.shop_info_ios_data data { get; set; }
    }
}
