// Stand-in for the Adunion4Unity ad SDK: ad requests are recorded in Platform.events, no ad shows
// and no video ever completes.
public class Adunion4Unity
{
    public static Adunion4Unity Instance = new Adunion4Unity();

    public void ShowFullScreenAd(string placementId)
    {
        Platform.events.Add("ShowFullScreenAd:" + placementId);
    }

    public void ShowVideoAd(string placementId)
    {
        Platform.events.Add("ShowVideoAd:" + placementId);
    }
}
