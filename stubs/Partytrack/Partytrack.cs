// Stand-in for the Partytrack SDK (ad-tracking plug-in for Unity): does nothing.
public static class Partytrack
{
    public static void start(int appId, string appKey) { }
    public static void sendPayment(string itemName, int itemNum, string itemPriceCurrency, double itemPrice) { }
}
