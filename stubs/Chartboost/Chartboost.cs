// Stand-in for the Chartboost SDK (ads and purchase tracking plug-in for Unity): does nothing.
using UnityEngine;

namespace ChartboostSDK
{
    public class Chartboost : MonoBehaviour
    {
        public static void trackInAppGooglePlayPurchaseEvent(string title, string description, string price, string currency, string productID, string purchaseData, string purchaseSignature) { }
    }
}
