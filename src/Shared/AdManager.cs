/*
 * Wraps Google Mobile Ads (interstitial, banner, rewarded video), Unity Ads and Play billing
 * through Plugin.InAppBilling for one Android activity. CreateAd must run first. It initializes
 * the SDK and stores the activity that later calls marshal onto with RunOnUiThread. It builds the
 * interstitial only when the static is_enable_ads flag is set. The show methods choose between
 * Google and Unity by level number or by ScreenManager's ad priority; Unity events come back
 * through UnityAdListener and Google rewarded events go to the activity. Purchases credit coins
 * through MainPage and may call RemoveAds, which clears is_enable_ads and empties the banner so
 * the gated ad calls become no-ops.
 */
using System;
using System.Linq;
using Com.Unity3d.Ads.Android;
using Android.Widget;
using Android.Views;
using Android.App;
using Android.Content;
using Android.OS;

using Plugin.InAppBilling;
using Plugin.InAppBilling.Abstractions;
using Android.Runtime;

namespace Shared
{
    public class AdManager
    {
        public enum AdPriority
        {
            Google=0,Unity=1
        }

        /// <summary>
        /// Ad unit identifiers: fullScreenID goes to the interstitial, BannerID to the AdView and
        /// rewarded_videoID to reward.LoadAd.
        /// </summary>
        private string fullScreenID = "YOUR_INTERSTITIAL_AD_UNIT_ID";//fukllscreen
        private String BannerID = "YOUR_BANNER_AD_UNIT_ID";//banner

        public string rewarded_videoID = "YOUR_REWARDED_AD_UNIT_ID";
        private string appId = "YOUR_ADMOB_APP_ID";
        /// <summary>
        /// Game identifier passed to UnityAds.Init in CreateAd.
        /// </summary>
        private string unity_id = "YOUR_UNITY_GAME_ID";

        /// <summary>
        /// Added to every AdMob request built in this class through AddTestDevice.
        /// </summary>
        private string test_device_id = "YOUR_TEST_DEVICE_ID";

        public Android.Gms.Ads.InterstitialAd mInterstitialAd;
        private Activity1 activity;

        public LinearLayout layoutBanner;
        public LinearLayout layoutFacebookBanner;
        public String userAgent;

        /// <summary>
        /// Set by ShowInterstitialAd and read later by ShowFullScreenAd, because the action queued
        /// on the UI thread takes no arguments.
        /// </summary>
        private int currentLevel;
        private UnityAdListener listener;
        private AdMobBannerlistener banner_listener;

        public Android.Gms.Ads.Reward.IRewardedVideoAd reward;

        public static AdPriority adPriority;
        /// <summary>
        /// Static, so it is shared by every AdManager; it gates the interstitial and banner paths
        /// and is cleared by RemoveAds.
        /// </summary>
        internal static bool is_enable_ads;
        /// <summary>
        /// Set once the banner has been added, so CreateBannerAd never stacks a second banner view.
        /// </summary>
        public static bool is_banner_created;
        /// <summary>
        /// With ads disabled, mInterstitialAd stays null, so LoadInterstitial and
        /// ShowInterstitialAd depend on their own is_enable_ads checks. The rewarded video and
        /// Unity Ads are set up regardless of the flag.
        /// </summary>
        public void CreateAd(Activity1 _activity)
        {
            Android.Gms.Ads.MobileAds.Initialize(_activity);

            activity = _activity;

            if (is_enable_ads)
            {
                mInterstitialAd = new Android.Gms.Ads.InterstitialAd(activity);
                mInterstitialAd.AdUnitId = fullScreenID;
            }

            //Google Reward Video

            reward = Android.Gms.Ads.MobileAds.GetRewardedVideoAdInstance(activity);
            // Activity1 must implement the rewarded listener, so Google reward callbacks reach the
            // activity, not this class.
            reward.RewardedVideoAdListener = activity;


            //Unity Reward Video
            listener = new UnityAdListener();
            // Unity hide and completion events arrive in UnityAdListener.
            UnityAds.Init(activity, unity_id, listener);
        }
        
        
        /// <summary>
        /// Builds an AdMob banner, wraps it in a LinearLayout with bottom-centre gravity and
        /// overlays that on the activity with AddContentView. It does nothing when ads are off or a
        /// banner already exists.
        /// </summary>
        public void CreateBannerAd()
        {
            if (is_enable_ads && !is_banner_created)
            {
                Android.Gms.Ads.AdView adView = new Android.Gms.Ads.AdView(activity);
                adView.AdSize = Android.Gms.Ads.AdSize.Banner;
                adView.AdUnitId = BannerID;
                adView.Visibility = ViewStates.Visible;

                // Set the AdListener.
                banner_listener = new AdMobBannerlistener();
                adView.AdListener = banner_listener;
                Android.Gms.Ads.AdRequest.Builder adRequestBuilder = new Android.Gms.Ads.AdRequest.Builder();
                adRequestBuilder.AddTestDevice(test_device_id);

                Android.Gms.Ads.AdRequest request = adRequestBuilder.Build();

                adView.LoadAd(request);                

                layoutBanner = new LinearLayout(activity);
                layoutBanner.SetHorizontalGravity(GravityFlags.Center);
                layoutBanner.SetVerticalGravity(GravityFlags.Bottom);
                layoutBanner.AddView(adView);
                // MatchParent in both directions makes the wrapper cover the screen; the gravity
                // set above is what places the banner at the bottom centre.
                LinearLayout.LayoutParams layoutParamsBanner = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent);
                activity.AddContentView(layoutBanner, layoutParamsBanner);
                
                layoutBanner.Visibility = ViewStates.Visible;

                // UpdateAds also reads this flag, because layoutBanner exists only after this
                // point.
                is_banner_created = true;
                Toy_Blast.GamePlay.bottom_powers_down_shift = 0;
            }
        }
        public void LoadBanner()
        {
        }
        /// <summary>
        /// Skipped when ads are disabled, which also keeps LoadFullScreenAd away from a null
        /// mInterstitialAd.
        /// </summary>
        public void LoadInterstitial()
        {
            if (is_enable_ads)
            {
                activity.RunOnUiThread(LoadFullScreenAd);
            }
        }
        private void LoadFullScreenAd()
        {
            // Requests a new ad only when none is cached, so repeated calls never replace a loaded
            // interstitial.
            if (!mInterstitialAd.IsLoaded)
            {
                #region admob
                Android.Gms.Ads.AdRequest adRequest = new Android.Gms.Ads.AdRequest.Builder().AddTestDevice(this.test_device_id).Build();
                mInterstitialAd.LoadAd(adRequest);
                #endregion
            }
        }

        /// <summary>
        /// Reads mInterstitialAd directly, so it needs the interstitial built by CreateAd.
        /// </summary>
        public bool Is_Interstitial_Loaded()
        {
            return mInterstitialAd.IsLoaded;
        }
        public void ShowInterstitialAd(int level)
        {
            if (is_enable_ads)
            {
                currentLevel = level;
                activity.RunOnUiThread(ShowFullScreenAd);
            }
        }

        /// <summary>
        /// With an interstitial loaded, every 9th level shows a Unity video if Unity is ready, and
        /// otherwise every 3rd level shows the interstitial. Level 9 with Unity not ready falls to
        /// the second branch because 9 % 3 == 0; level 6 shows the interstitial; level 4 shows
        /// nothing. With no interstitial loaded, every 3rd level tries Unity instead.
        /// </summary>
        private void ShowFullScreenAd()
        {
            #region fullscreen
            {
                {
                    if (mInterstitialAd.IsLoaded)
                    {
                        if (currentLevel % 9 == 0 && UnityAds.CanShow())
                        {
                            // Zone "video" is not "rewardedVideo", so UnityAdListener neither
                            // closes the video screen nor grants a reward for this ad.
                            UnityAds.SetZone("video");
                            UnityAds.Show();
                        }
                        else if (currentLevel % 3== 0)
                        {
                            mInterstitialAd.Show();
                        }
                    }
                    else
                    {
                        if (currentLevel % 3 == 0 && UnityAds.CanShow())
                        {
                            UnityAds.SetZone("video");
                            UnityAds.Show();
                        }
                    }
                }
            }
            #endregion
        }
        /// <summary>
        /// Not gated by is_enable_ads, so rewarded videos keep loading after ads are removed.
        /// </summary>
        public void LoadRewardAd()
        {
            activity.RunOnUiThread(LoadVideoAd);
        }
        private void LoadVideoAd()
        {
            if (!reward.IsLoaded)
            {
                reward.LoadAd(rewarded_videoID, new Android.Gms.Ads.AdRequest.Builder().AddTestDevice(this.test_device_id).Build());
            }
        }    

        /// <summary>
        /// Uses the rewardedVideo zone, so UnityAdListener routes completion to
        /// ScreenManager.Reward_User. Nothing happens when Unity has no ad ready.
        /// </summary>
        public void ShowUnityVideo()
        {
            if (UnityAds.CanShow())
            {
                UnityAds.SetZone("rewardedVideo");
                UnityAds.Show();
            }
        }
        /// <summary>
        /// Tries the network named by ScreenManager's adPriority first and the other network
        /// second. That priority is the one AdRequest sets from the server reply, not the static
        /// AdPriority in this class. When neither network can show, ScreenManager.free_coins is set
        /// to false.
        /// </summary>
        public void ShowRewardedVideo()
        {
            if (ScreenManager._instance.adPriority == ScreenManager.AdPriority.Google)
            {
                if (reward.IsLoaded)
                {
                    activity.RunOnUiThread(ShowGoogleVideo);
                }
                else if (UnityAds.CanShow())
                {
                    UnityAds.SetZone("rewardedVideo");
                    UnityAds.Show();
                }
                else
                {
                    ScreenManager.free_coins = false;
                }
            }
            else
            {
                if (UnityAds.CanShow())
                {
                    UnityAds.SetZone("rewardedVideo");
                    UnityAds.Show();
                }
                else if (reward.IsLoaded)
                {
                    activity.RunOnUiThread(ShowGoogleVideo);
                }
                else
                {
                    ScreenManager.free_coins = false;
                }
            }
        }
        private void ShowGoogleVideo()
        {
            reward.Show();
        }
        public bool IsRewardLoaded()
        {
            return reward.IsLoaded;
        }
        /// <summary>
        /// True when either network could show a rewarded video right now.
        /// </summary>
        public bool Is_Any_Video_Ad_Available()
        {
            return (reward.IsLoaded  || UnityAds.CanShow());
        }
        /// <summary>
        /// Only isBottomAd has an effect: the banner wrapper is shown or hidden but never
        /// destroyed.
        /// </summary>
        public void UpdateAds(bool isTopadd, bool isBottomAd)
        {

            if (is_enable_ads && is_banner_created)
            {
                if (isBottomAd)
                {
                    layoutBanner.Visibility = ViewStates.Visible;
                }
                else
                {
                    layoutBanner.Visibility = ViewStates.Invisible;
                }
            }
        }
        /// <summary>
        /// Connects to billing, prepares the product, runs the purchase flow and credits it. The
        /// finally block disconnects on every path, including the early returns. Any exception ends
        /// in a generic error dialog.
        /// </summary>
        public async void PurchaseItemAsync(string productId)
        {
            try
            {
                bool connected = await CrossInAppBilling.Current.ConnectAsync(ItemType.InAppPurchase);

                if (!connected)
                {
                    // connecting failed ... maybe stop the process
                    ScreenManager._instance.ShowAlertDialog("Error Occured", "Couldn't connect to billing, please check your internet connection and try again.");
                    return;
                }
                else
                {
                    // If "remove_ads" is already owned, ads are removed and the method returns
                    // before PurchaseAsync; otherwise control falls through to the purchase below.
                    if (productId == "remove_ads")
                    {
                        var items = (await CrossInAppBilling.Current.GetPurchasesAsync(ItemType.InAppPurchase)).ToList();
                        for (int i = 0; i < items.Count; i++)
                        {
                            if (items[i].ProductId == productId)
                            {
                                RemoveAds();
                                ScreenManager._instance.ShowAlertDialog("Already Purchased", "Your purchase has been restored.");
                                return;
                            }
                        }
                    }
                    else
                    {
                        var items = (await CrossInAppBilling.Current.GetPurchasesAsync(ItemType.InAppPurchase)).ToList();
                        for (int i = 0; i < items.Count; i++)
                        {
                            if (items[i].ProductId == productId)
                            {
                                // For every other id, an existing purchase is consumed first so
                                // that coin packs can be bought again. Only the first match is
                                // consumed.
                                await CrossInAppBilling.Current.ConsumePurchaseAsync(items[i].ProductId, items[i].PurchaseToken);
                                break;
                            }
                        }
                    }
                    //many payloads are possible
                    InAppBillingPurchase purchase = await
                        CrossInAppBilling.Current.PurchaseAsync(
                        productId, ItemType.InAppPurchase, "apppayload", null);
                    // possibility that a null came through.
                    if (purchase == null)
                    {                        
                        // A null result counts as not purchased, and no coins are added.
                        ScreenManager._instance.ShowAlertDialog("Not Purchased", "Item has not been purchased, please try again.");
                    }
                    else
                    {
                        var id = purchase.Id;
                        var token = purchase.PurchaseToken;
                        var state = purchase.State;

                        // The success dialog below is shown whether or not the id matches a case
                        // in AddPurchasedItems.
                        AddPurchasedItems(productId);
                        ScreenManager._instance.ShowAlertDialog("Purchase Successfull.", "Your purchase was successful.All benefits has been added to your account.Thank You");
                    }
                }
            }
            catch (System.Exception ex)
            {
                ScreenManager._instance.ShowAlertDialog("Error Occured", "Something bad happened, Your purchase was unsuccessfull.");
            }
            finally
            {
                await CrossInAppBilling.Current.DisconnectAsync();
            }
        }

        /// <summary>
        /// Adds the pack's coins, saves the new total through MainPage.storeLevelAndTotalScore and
        /// calls RemoveAds for the remove_ads ids. For example, "2500_coins" with 100 coins leaves
        /// TotalCoins at 2600. An unknown id changes nothing.
        /// </summary>
        private void AddPurchasedItems(string productid)
        {
            switch (productid)
            {
                case "400_coins":
                    {
                        MainPage.TotalCoins += 400;
                        MainPage.storeLevelAndTotalScore(2, MainPage.TotalCoins);
                    }
                    break;
                case "1000_coins":
                    {
                        MainPage.TotalCoins += 1000;
                        MainPage.storeLevelAndTotalScore(2, MainPage.TotalCoins);
                    }
                    break;
                case "2500_coins":
                    {
                        MainPage.TotalCoins += 2500;
                        MainPage.storeLevelAndTotalScore(2, MainPage.TotalCoins);
                    }
                    break;
                case "5500_coins_remove_ads":
                    {
                        MainPage.TotalCoins += 5500;
                        MainPage.storeLevelAndTotalScore(2, MainPage.TotalCoins);
                        RemoveAds();
                    }
                    break;
                case "12000_coins_remove_ads":
                    {
                        MainPage.TotalCoins += 12000;
                        MainPage.storeLevelAndTotalScore(2, MainPage.TotalCoins);
                        RemoveAds();
                    }
                    break;
                case "25000_coins_remove_ads":
                    {
                        MainPage.TotalCoins += 25000;
                        MainPage.storeLevelAndTotalScore(2, MainPage.TotalCoins);
                        RemoveAds();
                    }
                    break;
                case "60000_coins_remove_ads":
                    {
                        MainPage.TotalCoins += 60000;
                        MainPage.storeLevelAndTotalScore(2, MainPage.TotalCoins);
                        RemoveAds();
                    }
                    break;
                case "remove_ads":
                    {
                        RemoveAds();
                    }
                    break;
            }


        }
        /// <summary>
        /// Saves the change through the database helper, then clears is_enable_ads and drops the
        /// interstitial and the banner views. It does nothing when ads are already off, so a repeat
        /// purchase writes nothing again.
        /// </summary>
        private void RemoveAds()
        {
            if (is_enable_ads)
            {
                DBHelper.DatabaseHelperClass _databaseHelperClass = new DBHelper.DatabaseHelperClass();
                _databaseHelperClass.UpdatePowerInfo(5, 1, "" + 1, "");
                is_enable_ads = false;
                mInterstitialAd = null;
                // Empties the wrapper but keeps layoutBanner, and UpdateAds now returns early
                // because is_enable_ads is false.
                layoutBanner.RemoveAllViews();
                layoutBanner.Visibility = ViewStates.Invisible;
            }
        }
    }

    /// <summary>
    /// Every override just forwards to the base AdListener.
    /// </summary>
    public class AdMobBannerlistener : Android.Gms.Ads.AdListener
    {
        public override void OnAdLoaded()
        {
            base.OnAdLoaded();
        }
        public override void OnAdFailedToLoad(int errorCode)
        {
            base.OnAdFailedToLoad(errorCode);
        }
        public override void OnAdClosed()
        {
            base.OnAdClosed();
        }
    }
    /// <summary>
    /// Derives from Java.Lang.Object because Xamarin.Android requires it of C# classes that
    /// implement Java interfaces such as IUnityAdsListener.
    /// </summary>
    public class UnityAdListener : Java.Lang.Object, IUnityAdsListener
    {
        public void OnFetchCompleted()
        {
        }

        public void OnFetchFailed()
        {
        }

        /// <summary>
        /// Only the rewardedVideo zone closes ScreenManager's video screen; videos in the "video"
        /// zone hide without a callback.
        /// </summary>
        public void OnHide()
        {
            if (UnityAds.Zone == "rewardedVideo")
            {
                ScreenManager._instance.CloseVideo();
            }
        }

        public void OnShow()
        {
        }

        public void OnVideoCompleted(string p0, bool p1)
        {
            // Grants the Unity reward only in the rewardedVideo zone and only when p1 is false.
            if (UnityAds.Zone == "rewardedVideo" && !p1)
            {
                ScreenManager._instance.Reward_User("unity");                
            }
        }

        public void OnVideoStarted()
        {
        }
    }
}
