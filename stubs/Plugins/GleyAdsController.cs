// Stand-in for the Gley mobile-ads plug-in's controller object "GleyAdsController": it shows no ads,
// it prints what it was asked.
using UnityEngine;

public class GleyAdsController : MonoBehaviour
{
    public void disableAds() => UnityHost.Print("GleyAdsController: disableAds");
    public void resetTimedAdsTimer() => UnityHost.Print("GleyAdsController: resetTimedAdsTimer");
    public void showInterstitial() => UnityHost.Print("GleyAdsController: showInterstitial");
}
