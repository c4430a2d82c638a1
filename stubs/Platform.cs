// Stand-in for the native platform layer (the Android/iOS bridge): Flurry analytics events,
// full-screen and feature ads, and coin-pack billing. Nothing leaves the process: requests are
// only recorded, and billing answers unpaid.
using System.Collections.Generic;

public class Platform
{
    public static Platform instance = new Platform();

    // Coins in each store pack, in the order of the store's buy buttons.
    public static int[] COINS_ADD = { 500, 1200, 3000, 8000 };

    // Stand-in only: every request and event, as "name" or "name:arguments".
    public static List<string> events = new List<string>();

    // Stand-in only: when a test's own code sets this, a coin purchase is paid and reported back.
    public static bool billingPaysForTest = false;

    public void onUnityAdsVideoCompleted(string result)
    {
        events.Add("onUnityAdsVideoCompleted:" + result);
    }

    public static void showFullScreenSmall()
    {
        events.Add("showFullScreenSmall");
    }

    public static bool checkAdsCanShow()
    {
        return false;
    }

    public static void showFeatureView()
    {
        events.Add("showFeatureView");
    }

    public static void hideFeatureView()
    {
        events.Add("hideFeatureView");
    }

    public static void flurryEvent_onExitHighway(int careerLevel, bool passed)
    {
        events.Add("onExitHighway:" + careerLevel + "," + passed);
    }

    public static void flurryEvent_onBuyCar(int index)
    {
        events.Add("onBuyCar:" + index);
    }

    public static void flurryEvent_onBuyGun(int index)
    {
        events.Add("onBuyGun:" + index);
    }

    public static void flurryEvent_onBuyRocket(int index)
    {
        events.Add("onBuyRocket:" + index);
    }

    /// <summary>
    /// Starts the purchase of coin pack packIndex; it stays unpaid unless billingPaysForTest is set.
    /// </summary>
    public static void buyCoins(int packIndex)
    {
        events.Add("buyCoins:" + packIndex);
        if (billingPaysForTest)
        {
            GameController.onBuyMoneyPaid(packIndex);
        }
    }
}
