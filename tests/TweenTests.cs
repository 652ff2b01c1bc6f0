using Microsoft.Xna.Framework;
using Shared;
using TweenAccesors;
using TweenEngine;
using Xunit;

namespace Toy_Blast.Tests
{
    [Collection("Game")]
    public class TweenTests
    {
        readonly GameFixture game;

        public TweenTests(GameFixture game)
        {
            this.game = game;
        }

        [Fact]
        public void RewardedCoinsFlyToTheCounterWhichEndsAtTheNewTotal()
        {
            // A rewarded video for free coins has just completed (Activity1.OnRewarded).
            Coin reward = game.Do(() =>
            {
                ScreenManager.free_coins = true;
                GamePlay.Instance.is_free_power = false;
                ScreenManager._instance.Reward_User("Google");
                return ScreenManager._instance._coin_reward;
            });
            int total = game.Do(() => MainPage.TotalCoins);
            Assert.Equal(total - 10, game.Do(() => reward.coinCount));
            Assert.Equal(10, game.Do(() => reward._coins.Count));

            // Ten coins 0.2 s apart, each flying 1.5 s: the last lands after 3.3 s.
            game.WaitUntil(() => reward._coins.Count == 0, 10);

            Assert.Equal(total, game.Do(() => reward.coinCount));
        }

        [Fact]
        public void DialogSlidesEndExactlyWhereTheScreensWaitForThem()
        {
            TweenObject summary = new TweenObject();
            TweenObject messageBox = new TweenObject();

            // GameSummary's slide in (GameSummary.cs:124-128) and MessageBox's slide out
            // (MessageBox.cs:250-253); the screens act on X == 0 and Y == 850 exactly.
            game.Do(() =>
            {
                summary.Equation = TweenEquations.easeOutElastic;
                summary.Location = new Vector2(-500f, 0f);
                ScreenManager._instance.UpdateTween(summary, 0, 1f, 500f);
                messageBox.Equation = TweenEquations.easeInOutElastic;
                messageBox.Location = new Vector2(0, 0);
                ScreenManager._instance.UpdateTweenTarget(messageBox, 1, 1.0f, 850);
            });

            game.WaitUntil(() => summary.Location == new Vector2(0f, 0f) && messageBox.Location.Y == 850, 5);

            Assert.Equal(new Vector2(0f, 850f), game.Do(() => messageBox.Location));
        }
    }
}
