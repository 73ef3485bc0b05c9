// Stand-in for Stan's Assets AdMob plug-in (SA_Singleton, AndroidAdMobController): an ad service, not rebuilt; it shows no ad.
using UnityEngine;

public class SA_Singleton<T> where T : new()
{
    public static T Instance { get; } = new T();
}

public class AndroidAdMobController : SA_Singleton<AndroidAdMobController>
{
    public int interstitialRequests;

    public void LoadInterstitialAd()
    {
        interstitialRequests++;
        Debug.Log("AdMob stand-in: interstitial request " + interstitialRequests + ", no ad is shown.");
    }
}
