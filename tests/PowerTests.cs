/*
 * Drives the running game through the shared GameFixture to check boosters, board tools and the
 * out-of-moves offers. Each test starts level 1 through StartLevel and changes the static counters
 * on LevelPage, MainPage or GamePlay inside game.Do. It then taps screen points and checks the
 * board matrix, the current screen, the coin totals and the database row. Taps on pop-ups go
 * through TapUntil, and Dispose puts the level page back so the next test in the Game collection
 * begins from the same screen.
 */
using System;
using System.Reflection;
using DBHelper;
using Microsoft.Xna.Framework;
using Shared;
using Xunit;

namespace Toy_Blast.Tests
{
    /// <summary>
    /// Boosters, tools and the continue offers, played through the level page's Play button, the
    /// board's tools bar (slot i centred at 40 + 80 * i, 705) and the first commit's pop-ups.
    /// </summary>
    [Collection("Game")]
    public class PowerTests : IDisposable
    {
        readonly GameFixture game;

        public PowerTests(GameFixture game)
        {
            this.game = game;
        }

        /// <summary>
        /// Shorthand for the board singleton, compared by reference with
        /// ScreenManager.updateableGameScreen to tell when play is back on the board.
        /// </summary>
        static GamePlay GP
        {
            get { return GamePlay.Instance; }
        }

        /// <summary>Each test leaves the game on the level page, where the fixture started it.</summary>
        public void Dispose()
        {
            game.Do(() => ScreenManager._instance.setCurrentScreen(LevelPage.Instance, false));
        }

        /// <summary>
        /// Opens the level's panel on the level page, lets the test choose there, presses Play and
        /// waits for the board to take taps.
        /// </summary>
        void StartLevel(int level, Action onPanel)
        {
            game.Do(() =>
            {
                // Making the level page current first lets the panel open there, whatever screen
                // the previous test left current.
                ScreenManager._instance.setCurrentScreen(LevelPage.Instance, false);
                LevelPage.Instance.calculateLevel = level;
                // Call_Play_Screen is non-public, so it is reached through reflection, with
                // calculateLevel set to the same level just before.
                typeof(LevelPage).GetMethod("Call_Play_Screen", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(LevelPage.Instance, new object[] { level });
                // onPanel runs in the same game.Do after the panel is built, so whatever it sets
                // on LevelPage is in place before Play is pressed.
                onPanel();
            });
            game.Tap(240, 590);
            // The wait also requires canDetectTouch, so the test's first tap is not sent to a
            // board that is current but not yet taking touches.
            game.WaitUntil(() => ScreenManager.updateableGameScreen == GP && GP.canDetectTouch);
        }

        /// <summary>Pop-ups ignore taps while they slide in, so the tap is repeated.</summary>
        void TapUntil(float x, float y, Func<bool> condition)
        {
            // Up to 100 tries, with the condition checked on the game's thread before each tap and
            // 3 frames after it, so the wait is bounded and ends in a failed assert instead of
            // hanging.
            for (int i = 0; i < 100 && !game.Do(condition); i++)
            {
                game.Tap(x, y);
                game.RunFrames(3);
            }
            Assert.True(game.Do(condition));
        }

        /// <summary>
        /// Scans every cell of GamePlay._matrix for an exact name match; a board without that name
        /// gives 0.
        /// </summary>
        int Count(string name)
        {
            return game.Do(() =>
            {
                int count = 0;
                foreach (string cell in GamePlay._matrix)
                {
                    count += cell == name ? 1 : 0;
                }
                return count;
            });
        }

        [Fact]
        public void BoosterSelectedOnTheLevelPageIsOnTheBoardWhenTheLevelStarts()
        {
            int bombs = 0;
            StartLevel(1, () =>
            {
                // Index 1 is made active, given one use and selected, and the Move_Bomb_Blast
                // cells are counted at that point; after the start, one more such cell and a count
                // of 0 are expected.
                LevelPage.Instance.is_active_power[1] = true;
                LevelPage.Instance._power_count[1] = 1;
                LevelPage.Instance.selected_power[1] = true;
                bombs = Count("Move_Bomb_Blast");
            });

            Assert.Equal(bombs + 1, Count("Move_Bomb_Blast"));
            Assert.Equal(0, LevelPage.Instance._power_count[1]);
        }

        [Fact]
        public void ColorChangerGivesTheTappedCubeAnotherColourAndIsSpent()
        {
            StartLevel(1, () => { });
            Point cell = game.Do(() =>
            {
                // Index 4 gets two uses, so the spent one can be checked as 2 going to 1.
                GP.is_power_active[4] = true;
                MainPage._power_count[4] = 2;
                // Returns the first cell, scanning row by row, whose name starts with Move_Block
                // and is exactly 11 characters long, as (row, column) in X and Y.
                for (int i = 0; i < GamePlay.rows; i++)
                {
                    for (int j = 0; j < GamePlay.cols; j++)
                    {
                        if (GamePlay._matrix[i, j].StartsWith("Move_Block") && GamePlay._matrix[i, j].Length == 11)
                        {
                            return new Point(i, j);
                        }
                    }
                }
                // Thrown inside game.Do, so a board without such a cell fails the test here
                // instead of tapping the wrong place.
                throw new InvalidOperationException("no cube on the board");
            });
            string before = game.Do(() => GamePlay._matrix[cell.X, cell.Y]);

            // Slot 4 of the tools bar: 40 + 80 * 4 = 360.
            game.Tap(360, 705);
            game.RunFrames(2);
            // Centre of the chosen cell: the column in Y gives x from leftGap and the row in X
            // gives y from upperGap, each plus half a cell.
            game.Tap(GamePlay.leftGap + cell.Y * GamePlay.imageWidth + GamePlay.imageWidth / 2, GamePlay.upperGap + cell.X * GamePlay.imageHeight + GamePlay.imageHeight / 2);
            game.RunFrames(2);

            string after = game.Do(() => GamePlay._matrix[cell.X, cell.Y]);
            Assert.StartsWith("Move_Block", after);
            Assert.Equal(11, after.Length);
            Assert.NotEqual(before, after);
            Assert.Equal(1, MainPage._power_count[4]);
            Assert.Equal("1", new DatabaseHelperClass().ReadModeInformation()[1].Sound);
        }

        [Fact]
        public void ToolWithNoneLeftOpensThePopUpThatSellsIt()
        {
            StartLevel(1, () => { });
            game.Do(() =>
            {
                // Index 0 active with no uses left; its slot is at 40 + 80 * 0 = 40.
                GP.is_power_active[0] = true;
                MainPage._power_count[0] = 0;
            });

            game.Tap(40, 705);
            game.RunFrames(2);

            Assert.Same(PowerAddScreen.Instance, ScreenManager.updateableGameScreen);
            Assert.Equal(0, PowerAddScreen.Instance._selected_power);
            // _selected_power 0 ties the pop-up to the tapped slot; tapping (151, 575) until the
            // board is current again puts play back on the board.
            TapUntil(151, 575, () => ScreenManager.updateableGameScreen == GP);
        }

        [Fact]
        public void OutOfMovesFiveMovesAreBoughtForHundredCoins()
        {
            StartLevel(1, () => { });
            // What the board calls when the moves run out with goals left.
            game.Do(() =>
            {
                // 150 coins cover a 100-coin price with 50 left, which is checked below both in
                // MainPage.TotalCoins and in the stored TotalCoin text.
                MainPage.TotalCoins = 150;
                GP.Powers_OutOfMoves();
            });
            Assert.Same(BuyScreen.Instance, ScreenManager.updateableGameScreen);

            TapUntil(240, 550, () => ScreenManager.updateableGameScreen == GP);

            Assert.Equal(5, GamePlay.moves);
            Assert.Equal(50, MainPage.TotalCoins);
            Assert.Equal("50", new DatabaseHelperClass().ReadModeInformation()[1].TotalCoin);
        }

        [Fact]
        public void DecliningTheCoinsAndTheVideoFailsTheLevel()
        {
            StartLevel(1, () => { });
            game.Do(() =>
            {
                MainPage.TotalCoins = 150;
                GP.Powers_OutOfMoves();
            });

            // Declining the coins at (445, 215) brings up the video pop-up, and declining that at
            // (400, 340) ends in GameSummary with the level not complete and the 150 coins
            // untouched.
            TapUntil(445, 215, () => ScreenManager.updateableGameScreen == RewardVideoPopUp.Instance);
            TapUntil(400, 340, () => ScreenManager.updateableGameScreen == GameSummary.Instance);

            Assert.False(GameSummary.isLevelComplete);
            Assert.Equal(150, MainPage.TotalCoins);
        }

        [Fact]
        public void AfterTheCoinsAreDeclinedAVideoGivesMoves()
        {
            StartLevel(1, () => { });
            game.Do(() =>
            {
                MainPage.TotalCoins = 150;
                GP.Powers_OutOfMoves();
            });

            TapUntil(445, 215, () => ScreenManager.updateableGameScreen == RewardVideoPopUp.Instance);
            // The video button at (240, 529) is tapped only after a reward has loaded; the board
            // is then expected back with five moves and no coins spent.
            game.WaitUntil(() => ScreenManager._instance.IsRewardLoaded());
            TapUntil(240, 529, () => ScreenManager.updateableGameScreen == GP);

            Assert.Equal(5, GamePlay.moves);
            Assert.Equal(150, MainPage.TotalCoins);
        }
    }
}
