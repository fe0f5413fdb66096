// Stand-in for the Google Mobile Ads plug-in: ads are loaded, shown and hidden as states, with no network and no content.
using System.Collections.Generic;

namespace GoogleMobileAds.Common
{
    /// <summary>What an ad is doing.</summary>
    public abstract class AdClient
    {
        public bool Loaded { get; protected set; }
        public bool Shown { get; protected set; }
        protected AdClient(string adUnitId) { AdLedger.All.Add(this); }
    }
}

namespace GoogleMobileAds
{
    using GoogleMobileAds.Common;

    /// <summary>Every ad made, for the host to read.</summary>
    public static class AdLedger
    {
        public static readonly List<AdClient> All = new List<AdClient>();
    }
}

namespace GoogleMobileAds.Api
{
    using GoogleMobileAds.Common;

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public enum AdPosition { Bottom }

    public class InterstitialAd : AdClient
    {
        public InterstitialAd(string adUnitId) : base(adUnitId) { }
        public void LoadAd(AdRequest request) => Loaded = true;
        public bool IsLoaded() => Loaded;
        public void Show() => Shown = true;
    }

    public class BannerView : AdClient
    {
        public BannerView(string adUnitId, AdSize adSize, AdPosition position) : base(adUnitId) { }
        public void LoadAd(AdRequest request) { Loaded = true; Shown = true; }
        public void Hide() => Shown = false;
    }
}
