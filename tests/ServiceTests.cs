/*
 * Checks the game's wiring to ads, in-app billing, the store and a local studio server by tapping
 * the running game and reading what it prints. The constructor sends Console.Out into a
 * StringWriter. The game reports dialogs and intents there as lines such as "[dialog] ..." and
 * "[intent] ...", so tests wait for or search that text, and dialog answers are supplied by
 * replacing Console.In with a line of text. Coin results are checked twice: in MainPage.TotalCoins
 * and in the TotalCoin text of database row 1. Dispose restores both console streams and makes the
 * level page current again.
 */
using System;
using System.IO;
using System.Net;
using System.Reflection;
using DBHelper;
using Microsoft.Xna.Framework;
using Plugin.InAppBilling;
using Shared;
using Shared.Helpers;
using Toy_Blast.Code_Files;
using Xunit;

namespace Toy_Blast.Tests
{
    /// <summary>
    /// Free coins, the coin shop, rating, the studio's version check and the pause box: the
    /// project's wiring to the ad, billing and store services and to the studio server.
    /// </summary>
    [Collection("Game")]
    public class ServiceTests : IDisposable
    {
        readonly GameFixture game;
        /// <summary>
        /// The streams in place before the test, kept so Dispose can put them back; console
        /// collects everything printed from construction onward.
        /// </summary>
        readonly TextWriter output = Console.Out;
        readonly TextReader input = Console.In;
        readonly StringWriter console = new StringWriter();

        public ServiceTests(GameFixture game)
        {
            this.game = game;
            // Redirected in the constructor, so output from the test's first action is already
            // captured.
            Console.SetOut(console);
        }

        public void Dispose()
        {
            // Both streams are restored, since some tests replace Console.In as well.
            Console.SetOut(output);
            Console.SetIn(input);
            game.Do(() => ScreenManager._instance.setCurrentScreen(LevelPage.Instance, false));
        }

        /// <summary>What the game printed so far (read on the game's thread, which prints).</summary>
        string Printed
        {
            get { return game.Do(() => console.ToString()); }
        }

        static int StoredCoins()
        {
            // The stored total, read apart from MainPage.TotalCoins; Convert.ToInt32 throws if the
            // text is not a number.
            return Convert.ToInt32(new DatabaseHelperClass().ReadModeInformation()[1].TotalCoin);
        }

        [Fact]
        public void VideoGiftOnTheLevelPageGivesTenCoinsThatFlyIn()
        {
            int coins = game.Do(() => MainPage.TotalCoins);

            // The video gift on the level page; its ten coins are expected in the total and in the
            // database straight after the tap.
            game.Tap(50, 750);

            Assert.Equal(coins + 10, game.Do(() => MainPage.TotalCoins));
            Assert.Equal(coins + 10, StoredCoins());
            // Ten coin sprites start flying while the total already holds the coins; when the
            // sprite list is empty they have landed, and coinCount then shows coins + 10.
            Assert.Equal(10, game.Do(() => ScreenManager._instance._coin_reward._coins.Count));
            game.WaitUntil(() => ScreenManager._instance._coin_reward._coins.Count == 0);
            Assert.Equal(coins + 10, game.Do(() => ScreenManager._instance._coin_reward.coinCount));
            Assert.False(ScreenManager.free_coins);
            // The landed coins leave the map draggable.
            Assert.Equal(LevelPage.Instance.myGestureType, game.Do(() => Microsoft.Xna.Framework.Input.Touch.TouchPanel.EnabledGestures));

            // A rewarded video that the viewer skipped gives nothing.
            game.Do(() =>
            {
                // free_coins and the rewardedVideo zone are set first, so the listener is handed
                // the same situation as a gift; with the skipped argument true, the total stays at
                // coins + 10 and free_coins ends up false.
                ScreenManager.free_coins = true;
                Com.Unity3d.Ads.Android.UnityAds.SetZone("rewardedVideo");
                UnityAdListener listener = new UnityAdListener();
                listener.OnVideoCompleted("", true);
                listener.OnHide();
            });
            Assert.Equal(coins + 10, game.Do(() => MainPage.TotalCoins));
            Assert.False(ScreenManager.free_coins);
        }

        [Fact]
        public void CoinShopPurchaseIsRefusedUnpaidAndAddsItsCoinsWhenPaid()
        {
            int coins = game.Do(() => MainPage.TotalCoins);
            // The coin counter at (440, 35) opens the coin shop.
            game.Tap(440, 35);
            Assert.Same(BuyCoinsScreen.Instance, game.Do(() => ScreenManager.updateableGameScreen));
            // The price button of the first row, the 400 coins pack.
            Rectangle price = game.Do(() => GamePlay._sprites["level_page_20"]._source);
            // Centre of the price button: top-left (305, 113) plus half the level_page_20 sprite's
            // source size, so the tap follows the sprite's actual size.
            Vector2 row = new Vector2(305 + price.Width / 2, 113 + price.Height / 2);

            game.Tap(row.X, row.Y);
            // With no purchase set up, the game prints Not Purchased and the total must not
            // change.
            game.WaitUntil(() => console.ToString().Contains("[dialog] Not Purchased"));
            Assert.Equal(coins, game.Do(() => MainPage.TotalCoins));

            // With a 400_coins purchase set up through SetPurchaseForTest, the same tap is
            // expected to succeed and add 400 in memory and in the database.
            game.Do(() => CrossInAppBilling.SetPurchaseForTest("400_coins"));
            game.Tap(row.X, row.Y);
            game.WaitUntil(() => console.ToString().Contains("[dialog] Purchase Successfull."));
            Assert.Equal(coins + 400, game.Do(() => MainPage.TotalCoins));
            Assert.Equal(coins + 400, StoredCoins());

            Rectangle close = game.Do(() => GamePlay._sprites["level_page_18"]._source);
            // Centre of the close button from (400, 23) and the level_page_18 sprite's size, which
            // returns to the level page.
            game.Tap(400 + close.Width / 2, 23 + close.Height / 2);
            Assert.Same(LevelPage.Instance, game.Do(() => ScreenManager.updateableGameScreen));
        }

        [Fact]
        public void RateOpensTheStoreAndTheReturnToTheGameGivesFiveHundredCoinsOnce()
        {
            int coins = game.Do(() => MainPage.TotalCoins);
            // Initialising with true is expected to show RatePopUp at once.
            game.Do(() => FeedbackHelper.Default.Initialise(ScreenManager._instance, true));
            Assert.Same(RatePopUp.Instance, game.Do(() => ScreenManager.updateableGameScreen));

            // The pop-up takes taps once it has slid in.
            for (int i = 0; i < 100 && game.Do(() => ScreenManager.updateableGameScreen) != LevelPage.Instance; i++)
            {
                // The loop stops once the level page is current again; 100 tries bound the wait,
                // and the two frames after it let the return from the store run before anything is
                // read.
                game.Tap(240, 560);
                game.RunFrames(2);
            }
            game.RunFrames(2);

            Assert.Contains("[intent] Intent { act=android.intent.action.VIEW dat=market://details?id=", Printed);
            Assert.Equal("1", new DatabaseHelperClass().ReadModeInformation()[0].Review);
            Assert.Equal(1, MainPage.settingArray[2]);
            // Back from the store (Activity1.OnResume with is_review_clicked set): +500 coins.
            Assert.False(Activity1.is_review_clicked);
            Assert.Equal(coins + 500, game.Do(() => MainPage.TotalCoins));
            Assert.Equal(coins + 500, StoredCoins());
            Assert.Contains("[dialog] Review Reward", Printed);

            // Coming back to the front again gives nothing more.
            MethodInfo onResume = typeof(Activity1).GetMethod("OnResume", BindingFlags.NonPublic | BindingFlags.Instance);
            // OnResume is non-public and called through reflection; with is_review_clicked already
            // false, this second resume must leave the total at coins + 500.
            game.Do(() => onResume.Invoke(Activity1._instance, null));
            Assert.Equal(coins + 500, game.Do(() => MainPage.TotalCoins));
        }

        [Fact]
        public void NewerVersionOnTheStudioServerShowsUpdateAvailableAndABannerAnswerCreatesTheBanner()
        {
            // The default proxy is saved for the finally block; the two variables are set only
            // while the server is constructed and cleared right after, and the port is read back
            // from server.Port once it has started.
            IWebProxy proxy = WebRequest.DefaultWebProxy;
            Environment.SetEnvironmentVariable("STUDIO_VERSION", "3");
            Environment.SetEnvironmentVariable("STUDIO_SERVER_PORT", "0");
            Studio.StudioServer server = new Studio.StudioServer();
            Environment.SetEnvironmentVariable("STUDIO_VERSION", null);
            Environment.SetEnvironmentVariable("STUDIO_SERVER_PORT", null);
            server.Start();
            // Requests made through the default proxy now go to the local server.
            WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", server.Port);
            try
            {
                Assert.Null(game.Do(() => ScreenManager._instance._ads.layoutBanner));

                // Update Now opens the store page.
                Console.SetIn(new StringReader("Update Now\n"));
                game.Do(() => new AdRequest(ScreenManager._instance, "").RequestAd());
                game.WaitUntil(() => console.ToString().Contains("[intent]"));
                Assert.Contains("[dialog] Update Available", Printed);
                Assert.Contains("Update Now | May be later", Printed);
                Assert.Contains("dat=market://details?id=", Printed);
                // After Update Now opens the store page, the banner is still created.
                game.WaitUntil(() => AdManager.is_banner_created);
                Assert.NotNull(game.Do(() => ScreenManager._instance._ads.layoutBanner));

                // May be later only closes the dialog.
                game.Do(() =>
                {
                    // The output is cleared and the UI visibility reset to 0, so the second round
                    // is judged only by what it prints and by visibility being set again when the
                    // dialog closes.
                    console.GetStringBuilder().Clear();
                    Activity1._instance.Window.DecorView.SystemUiVisibility = 0;
                });
                Console.SetIn(new StringReader("May be later\n"));
                game.Do(() => new AdRequest(ScreenManager._instance, "").RequestAd());
                game.WaitUntil(() => Activity1._instance.Window.DecorView.SystemUiVisibility != 0);
                Assert.Contains("[dialog] Update Available", Printed);
                Assert.DoesNotContain("[intent]", Printed);
            }
            finally
            {
                // Restored in finally, so a failed assert still resets the proxy and stops the
                // server.
                WebRequest.DefaultWebProxy = proxy;
                server.Stop();
            }
        }

        /// <summary>Waits for the pause box to slide in, presses button k and waits for its action.</summary>
        void Pause(int k, Func<bool> done)
        {
            // One frame of Back is expected to bring up the pause box with the board behind it as
            // the faded screen.
            StartTests.PressBack(game);
            Assert.Same(MessageBox.Instance, game.Do(() => ScreenManager.updateableGameScreen));
            Assert.Same(GamePlay.Instance, game.Do(() => ScreenManager.fadedGameScreen));
            // 40 frames let the box finish sliding in before the tap.
            game.RunFrames(40);
            // Centre of button k is 55 + 130k + 55 across and 415 down, so k = 0, 1, 2 give x =
            // 110, 240, 370.
            game.Tap(55 + k * 130 + 55, 360 + 55);
            game.WaitUntil(done);
        }

        [Fact]
        public void BackDuringPlayPausesAndResumeRestartAndHomeWork()
        {
            game.Do(() =>
            {
                LevelPage.Instance.calculateLevel = 1;
                typeof(LevelPage).GetMethod("Call_Play_Screen", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(LevelPage.Instance, new object[] { 1 });
            });
            game.Tap(240, 590);
            game.WaitUntil(() => ScreenManager.updateableGameScreen == GamePlay.Instance);
            // Level 1 starts as in the power tests, with moves set to 7 so that resume and restart
            // can be told apart.
            game.Do(() => GamePlay.moves = 7);

            // Button 2 resumes: moves stay at 7 and the faded screen is cleared.
            Pause(2, () => ScreenManager.updateableGameScreen == GamePlay.Instance);
            Assert.Equal(7, game.Do(() => GamePlay.moves));
            Assert.Null(ScreenManager.fadedGameScreen);

            // Button 1 restarts: the wait ends when the board is current with 20 moves, not the 7
            // set above.
            Pause(1, () => ScreenManager.updateableGameScreen == GamePlay.Instance && GamePlay.moves == 20);

            // Button 0 goes back to the level page, with no faded screen left.
            Pause(0, () => ScreenManager.updateableGameScreen == LevelPage.Instance);
            Assert.Null(ScreenManager.fadedGameScreen);
        }
    }
}
