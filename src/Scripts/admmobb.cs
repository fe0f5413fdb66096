/*
 * Requests a standard banner ad anchored to the bottom of the screen one second after start, and
 * an hides it.
 */
using UnityEngine;
using System.Collections;
using GoogleMobileAds;
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;

public class admmobb : MonoBehaviour
{
    BannerView ban;
    void Start()
    {
        StartCoroutine(LoadddAD());
    }

    IEnumerator LoadddAD()
    {
        yield return new WaitForSeconds(1f);
        RequestBanner();
    }

    void RequestBanner()
    {
        string bid = "ca-app-pub-XXXXXXXXXXXXXXXX/YYYYYYYYYY";
        ban = new BannerView(bid, AdSize.Banner, AdPosition.Bottom);
        AdRequest request = new AdRequest.Builder().Build();
        ban.LoadAd(request);
    }

    /// <summary>
    /// ban stays null until RequestBanner has run one second after start.
    /// </summary>
    public void an()
    {
        ban.Hide();
    }
}
