using UnityEngine;

public class Adunion4Unity { public static Adunion4Unity Instance; public void ShowFullScreenAd(string placementId) { } public void ShowVideoAd(string placementId) { } }
