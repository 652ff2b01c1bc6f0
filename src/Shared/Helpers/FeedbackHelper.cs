/*
 * Decides once per launch whether to show an in-game rating prompt, and handles what the player
 * picks. Initialise fills wordsList with the prompt texts. It then either reads the saved count
 * and flag from MainPage.settingArray through LoadState, which advances the count and writes it
 * back via StoreState, or, when isGame is true, forces the first prompt state. If a prompt state
 * results, the title, message and button texts are chosen and RatePopUp becomes the current
 * screen. Review and ReviewReward are called afterwards to open the store page and to grant coins.
 */
using Android.App;
using Java.Lang;
using System;
using System.Collections.Generic;

using Android.Content;
using Android.Content.PM;
using Android.Net;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;
using MonoGame.Framework;

namespace Shared.Helpers
{
    public class FeedbackHelper
    {
        /// <summary>
        /// The single shared instance; the constructor is private, so this is the only way to
        /// obtain one.
        /// </summary>
        public static readonly FeedbackHelper Default = new FeedbackHelper();

        private const string LAUNCH_COUNT = "LAUNCH_COUNT";
        private const string REVIEWED = "REVIEWED";

        private const int FIRST_COUNT = 10;
        private const int SECOND_COUNT = 20;
        private const int THIRD_COUNT = 30;
        private const int FOURTH_COUNT = 40;
        private const int FIFTH_COUNT = 50;


        /// <summary>
        /// Launch count read from settingArray[3] and incremented by LoadState.
        /// </summary>
        private int _launchCount;
        private bool _reviewed;
        /// <summary>
        /// Which prompt Initialise shows. It stays None unless LoadState hits a threshold or isGame
        /// forces the first prompt.
        /// </summary>
        private FeedbackState _state;



        /// <summary>
        /// Static and rebuilt on each Initialise: index 0 is the title, 1 and 2 are the two
        /// messages, and 3 and 4 are the button texts.
        /// </summary>
        public static List<string> wordsList = new List<string>();

        public FeedbackState State
        {
            get { return _state; }
            set { _state = value; }
        }
        public string Message { get; set; }

        private string Title { get; set; }
        private string YesText { get; set; }
        private string NoText { get; set; }

        private FeedbackHelper()
        {
        }

        private void LoadState()
        {
            // Reset first, so an off-threshold count, a set flag or an exception all leave no
            // prompt.
            _state = FeedbackState.None;
            try
            {
                // Any nonzero value in settingArray[2] counts as already rated; the count is only
                // advanced and saved while that value is 0.
                _launchCount = MainPage.settingArray[3];
                if (MainPage.settingArray[2] == 0)
                {
                    _reviewed = false;
                }
                else { _reviewed = true; }

                if (!_reviewed)
                {
                    // A stored 9 becomes 10 here and selects the first prompt; a stored 10 becomes
                    // 11 and selects none.
                    _launchCount = _launchCount + 1;
                    // Prompts only when the count equals 10, 20, 30, 40 or 50 exactly. Other
                    // counts give no prompt, and there are no prompts after 50.
                    if (_launchCount == FIRST_COUNT)
                    {
                        _state = FeedbackState.FirstReview;
                    }

                    else if (_launchCount == SECOND_COUNT)
                    {
                        _state = FeedbackState.SecondReview;
                    }

                    else if (_launchCount == THIRD_COUNT)
                    {
                        _state = FeedbackState.ThirdReview;
                    }

                    else if (_launchCount == FOURTH_COUNT)
                    {
                        _state = FeedbackState.FourthReview;
                    }

                    else if (_launchCount == FIFTH_COUNT)
                    {
                        _state = FeedbackState.FIFTHReview;
                    }

                    // Saved on every unrated launch, whether or not a prompt was chosen.
                    this.StoreState();
                }
            }
            catch (System.Exception) { }
        }

        private void StoreState()
        {

            try
            {
                // Writes the count as text through UpdateInfo with key 4; a failure is ignored, so
                // the new count may not be persisted.
                MainPage.Instance.UpdateInfo(4, _launchCount + "");

            }
            catch (System.Exception)
            { }
        }

        public void Reviewed()
        {
            // The in-memory flag is set before the persisting call, so it holds even if UpdateInfo
            // throws.
            _reviewed = true;
            try
            {
                MainPage.Instance.UpdateInfo(3, "1");
            }
            catch
            {

            }
        }

        public void Initialise(ScreenManager screenManager, bool isGame = false)
        {



            // Cleared before adding, so repeated calls don't grow the list and shift the indexes
            // used below.
            wordsList.Clear();

            wordsList.Add("Enjoying Pet Blast?");//0
            wordsList.Add("We'd love you to rate our game.#Showing us some love on the store#helps us to continue to work on the#game and make things even better!");
            wordsList.Add("You look to be getting a lot of#use out of our game!#Please give us 5 rating to#show your appreciation.");
            wordsList.Add("rate now");//3
            wordsList.Add("may be later");


            // With isGame, the saved count is neither read nor advanced, and the first prompt is
            // always shown.
            if (!isGame)
            {
                this.LoadState();
            }
            else { _state = FeedbackState.FirstReview; }

            // The first, third and fifth states use message 1, and the second and fourth use
            // message 2. Title and buttons are the same for all five, and None shows nothing.
            if (State == FeedbackState.FirstReview)
            {
                Title = wordsList[0];
                Message = wordsList[1];
                YesText = wordsList[3];
                NoText = wordsList[4];

                this.ShowMessage(screenManager);
            }
            else if (State == FeedbackState.SecondReview)
            {
                Title = wordsList[0];
                Message = wordsList[2];
                YesText = wordsList[3];
                NoText = wordsList[4];
                this.ShowMessage(screenManager);
            }
            else if (State == FeedbackState.ThirdReview)
            {
                Title = wordsList[0];
                Message = wordsList[1];
                YesText = wordsList[3];
                NoText = wordsList[4];

                this.ShowMessage(screenManager);
            }
            else if (State == FeedbackState.FourthReview)
            {
                Title = wordsList[0];
                Message = wordsList[2];
                YesText = wordsList[3];
                NoText = wordsList[4];
                this.ShowMessage(screenManager);
            }
            else if (State == FeedbackState.FIFTHReview)
            {
                Title = wordsList[0];
                Message = wordsList[1];
                YesText = wordsList[3];
                NoText = wordsList[4];
                this.ShowMessage(screenManager);
            }
        }

        private void ShowMessage(ScreenManager screenManager)
        {
            // Switches the screen manager to the shared RatePopUp instance.
            screenManager.setCurrentScreen(RatePopUp.Instance, true);
        }

        public void Review()
        {
            // Marks the app as rated in settingArray and, through Reviewed, in persisted info
            // before navigating, so later launches stop prompting even if no store app opens.
            MainPage.settingArray[2] = 1;
            this.Reviewed();
            Activity1.is_review_clicked = true;
            // Builds a market: URI from this app's package name.
            Android.Net.Uri uri = Android.Net.Uri.Parse("market://details?id=" + Activity1._instance.ApplicationContext.PackageName);
            Intent intent = new Intent(Intent.ActionView, uri);
            // The activity is only started if some installed activity can handle the intent;
            // otherwise nothing opens.
            if (Activity1._instance.PackageManager.QueryIntentActivities(intent, 0).Count > 0)
                Activity1._instance.StartActivity(intent);
        }

        public void ReviewReward()
        {
            try
            {
                // Coins are added in memory before saving, so if the save or the dialog throws,
                // the catch leaves the raised total in place.
                MainPage.TotalCoins = MainPage.TotalCoins + 500;
                MainPage.storeLevelAndTotalScore(2, MainPage.TotalCoins);

                ScreenManager._instance.ShowAlertDialog("Review Reward", "500 Coins has been added successfully.");

            }
            catch
            { }
        }


    }
}
