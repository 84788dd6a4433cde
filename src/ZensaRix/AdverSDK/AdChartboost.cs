/*
 * Reports a completed purchase to Chartboost. Start adds the Chartboost component to a new
 * GameObject, and SendMessage looks up the product's shop row and sends its localized title and
 * price as a Google Play purchase event.
 */
using UnityEngine;
using ZensaRix.Adver;

namespace ZensaRix.AdverSDK
{
    public class AdChartboost : ZensaRix.Adver.Advertise
    {
        public AdChartboost()
        {

        }
        public void Start()
        {
            GameObject chartboost = new GameObject();
            chartboost.name = "AdChartboost";
            chartboost.AddComponent<ChartboostSDK.Chartboost>();
        }
        public void Shutdown()
        {

        }
        public void SendMessage(string product_id)
        {
            Db.shop_info_ios.shop_info_ios_data data = Welvavex.Logic.UData.Formula_cs.GetShopInfoIos(product_id);
            int num = data.num;
            string price_str = data.price.ToString();
            // Title rule: island-tab products use the plain localized name text, while any other
            // tab passes num as a string to GetTextById. For example, num 100 is passed as "100".
            string title = "";
            //islandCategory: Premium
            if (data.tab == (int)Welvavex.Logic.Util.Genre.eIsland)
            {
                //Shopping Area ~Island Exploration~
                title = ZensaRix.MLan.MLangMgr.Inst().GetText(data.name);
            }
            else
            {
                //Shopping Area ~Stock Diamonds~
                title = ZensaRix.MLan.MLangMgr.Inst().GetTextById(data.name, num.ToString());
            }

            // The price is sent in its ToString form with currency JPY, and the remaining optional
            // arguments are null.
            ChartboostSDK.Chartboost.trackInAppGooglePlayPurchaseEvent(title, null, price_str, "JPY", product_id, null, null);
        }
    }
}
