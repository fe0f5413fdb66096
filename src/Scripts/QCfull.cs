/*
 * Loads one interstitial ad through the Google Mobile Ads library half a second after start. The
 * object survives scene loads, so Show can still be called from later scenes.
 */
using UnityEngine;
using System.Collections;
using GoogleMobileAds;
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;

public class QCfull : MonoBehaviour
{
    InterstitialAd inte;
    void Start()
    {
        DontDestroyOnLoad(gameObject);
        StartCoroutine(LoadddAD());
    }

    IEnumerator LoadddAD()
    {
        yield return new WaitForSeconds(0.5f);
        RequestAD();
    }

    void RequestAD()
    {
        string fullid = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
        inte = new InterstitialAd(fullid);
        AdRequest request = new AdRequest.Builder().Build();
        inte.LoadAd(request);
    }

    /// <summary>
    /// inte is null for the first half second, until RequestAD runs; the ad is shown only once it
    /// has finished loading.
    /// </summary>
    public void Show()
    {
        if (inte.IsLoaded())
        {
            inte.Show();
        }
    }
}
