using Android.App;
using Android.Content;
using Android.OS;
using Shared.Helpers;

namespace Shared
{
    /// <summary>
    /// The launcher activity: it creates the game, makes it its content and runs it. It also
    /// answers the game's dialogs when they are cancelled and the Google reward videos.
    /// </summary>
    [Activity(Label = "Puppy Crush", MainLauncher = true)]
    public class Activity1 : Microsoft.Xna.Framework.AndroidGameActivity, IDialogInterfaceOnCancelListener, Android.Gms.Ads.Reward.IRewardedVideoAdListener
    {
        public static Activity1 _instance;
        public static bool is_review_clicked;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            _instance = this;
            Start game = new Start();
            SetContentView(game);
            game.Run();
        }

        /// <summary>
        /// Back from the store page the rate pop-up opened, the review is rewarded once.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();
            if (is_review_clicked)
            {
                is_review_clicked = false;
                FeedbackHelper.Default.ReviewReward();
            }
        }

        public void OnCancel(IDialogInterface dialog)
        {
            ScreenManager._instance.Do_full_screen();
        }

        public void OnRewarded()
        {
            ScreenManager._instance.Reward_User("Google");
        }

        public void OnRewardedVideoAdClosed()
        {
            ScreenManager._instance.CloseVideo();
        }
    }
}
