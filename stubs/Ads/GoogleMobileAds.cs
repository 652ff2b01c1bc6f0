// Stand-in for Xamarin's Google Mobile Ads binding (Android.Gms.Ads; not served by any registry):
// ads load when asked (IsLoaded is true after LoadAd) and are consumed when shown. A shown ad is a
// console line; a shown rewarded video plays to its end, so its listener is told the user earned
// the reward and then that the video closed.
using System;
using Android.Content;
using Android.Gms.Ads.Reward;
using Android.Views;

namespace Android.Gms.Ads
{
    public static class MobileAds
    {
        public static void Initialize(Context context)
        {
        }

        public static IRewardedVideoAd GetRewardedVideoAdInstance(Context context)
        {
            return new RewardedVideoAd();
        }
    }

    public sealed class AdRequest : Java.Lang.Object
    {
        private AdRequest()
        {
        }

        public sealed class Builder : Java.Lang.Object
        {
            public Builder AddTestDevice(string deviceId)
            {
                return this;
            }

            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public abstract class AdListener : Java.Lang.Object
    {
        public virtual void OnAdLoaded()
        {
        }

        public virtual void OnAdFailedToLoad(int errorCode)
        {
        }

        public virtual void OnAdClosed()
        {
        }
    }

    public sealed class AdSize : Java.Lang.Object
    {
        public static AdSize Banner { get; } = new AdSize();
    }

    public sealed class AdView : ViewGroup
    {
        public AdView(Context context)
        {
        }

        public AdSize AdSize { get; set; }

        public string AdUnitId { get; set; }

        public AdListener AdListener { get; set; }

        public void LoadAd(AdRequest adRequest)
        {
            // This stub calls OnAdLoaded at once, inside LoadAd; the real AdView requests the ad
            // over the network and reports it later.
            AdListener?.OnAdLoaded();
        }
    }

    public sealed class InterstitialAd : Java.Lang.Object
    {
        public InterstitialAd(Context context)
        {
        }

        public string AdUnitId { get; set; }

        public bool IsLoaded { get; private set; }

        public void LoadAd(AdRequest adRequest)
        {
            IsLoaded = true;
        }

        public void Show()
        {
            Console.WriteLine("[ad] interstitial " + AdUnitId);
            IsLoaded = false;
        }
    }
}

namespace Android.Gms.Ads.Reward
{
    public interface IRewardedVideoAdListener
    {
        void OnRewarded();

        void OnRewardedVideoAdClosed();
    }

    public interface IRewardedVideoAd
    {
        bool IsLoaded { get; }

        IRewardedVideoAdListener RewardedVideoAdListener { get; set; }

        void LoadAd(string adUnitId, AdRequest adRequest);

        void Show();
    }

    internal sealed class RewardedVideoAd : IRewardedVideoAd
    {
        private string adUnitId;

        public bool IsLoaded { get; private set; }

        public IRewardedVideoAdListener RewardedVideoAdListener { get; set; }

        public void LoadAd(string adUnitId, AdRequest adRequest)
        {
            this.adUnitId = adUnitId;
            IsLoaded = true;
        }

        public void Show()
        {
            Console.WriteLine("[ad] rewarded video " + adUnitId);
            IsLoaded = false;
            // This stub reports the reward and the close at once, inside Show; the real SDK
            // reports them after the video plays, and reports the reward only if it is watched.
            RewardedVideoAdListener.OnRewarded();
            RewardedVideoAdListener.OnRewardedVideoAdClosed();
        }
    }
}
