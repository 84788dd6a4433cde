/*
 * Reports a completed purchase to Partytrack. Start adds the launch component to a new GameObject,
 * and SendMessage turns the product id into a localized title and sends a single payment.
 */
using UnityEngine;
using ZensaRix.Adver;

namespace ZensaRix.AdverSDK
{
    public class AdPartytrack : ZensaRix.Adver.Advertise
    {
        public AdPartytrack()
        {

        }
        public void Start()
        {
            GameObject partytrack = new GameObject();
            partytrack.name = "AdPartytrack";
            partytrack.AddComponent<launch>();
        }
        public void Shutdown()
        {

        }
        public void SendMessage(string product_id)
        {
            Db.shop_info_ios.shop_info_ios_data data = Welvavex.Logic.UData.Formula_cs.GetShopInfoIos(product_id);
            int num = data.num;
            double price = data.price;
            // Uses the same title rule as the Chartboost tracker: the island tab uses the plain
            // name text, and other tabs pass num to GetTextById.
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

            // The quantity is fixed at 1, and the price stays a double in JPY.
            Partytrack.sendPayment(title, 1, "JPY", price);
        }
    }
}
