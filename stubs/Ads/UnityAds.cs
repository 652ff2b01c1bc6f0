// Stand-in for the Unity Ads 1.x Xamarin binding (Com.Unity3d.Ads.Android; not served by any
// registry): Init fetches the ads, after which they can be shown; a shown video is a console line
// and plays to its end unskipped, reported to the listener given to Init.
using System;

namespace Com.Unity3d.Ads.Android
{
    public interface IUnityAdsListener
    {
        void OnFetchCompleted();

        void OnFetchFailed();

        void OnHide();

        void OnShow();

        void OnVideoCompleted(string p0, bool p1);

        void OnVideoStarted();
    }

    public static class UnityAds
    {
        private static IUnityAdsListener listener;

        public static string Zone { get; private set; }

        public static void Init(global::Android.App.Activity activity, string gameId, IUnityAdsListener unityAdsListener)
        {
            listener = unityAdsListener;
            listener.OnFetchCompleted();
        }

        public static bool CanShow()
        {
            return listener != null;
        }

        public static bool SetZone(string zoneId)
        {
            Zone = zoneId;
            return true;
        }

        public static bool Show()
        {
            Console.WriteLine("[ad] Unity Ads " + Zone);
            listener.OnShow();
            listener.OnVideoStarted();
            listener.OnVideoCompleted("", false);
            listener.OnHide();
            return true;
        }
    }
}
