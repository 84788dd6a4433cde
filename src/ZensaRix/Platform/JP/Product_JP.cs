/*
 * A Product subtype for the JP platform that adds nothing to Product.
 */
using UnityEngine;

namespace ZensaRix.Platform.JP
{
    public class Product_JP : ZensaRix.Plat.Product
    {
        public Product_JP()
        {

        }
    }
}
