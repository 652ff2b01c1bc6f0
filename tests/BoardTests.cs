/*
 * Plays level 1 of the running game through the shared GameFixture. Each test first calls Open,
 * which overwrites GamePlay._matrix and the refill kinds, then taps screen points and waits on
 * game state. It then asserts cells, the goal count, score, moves, the screen shown and saved
 * stars and coins. The tests all share the game's static state, so each one relies on the others
 * ending back on the level map, which Dispose arranges.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Shared;
using Xunit;

namespace Toy_Blast.Tests
{
    /// <summary>
    /// The board of level 1 (9 rows of 8 cells of 50 px from (40, 190); goal: 10 Move_Block1 in
    /// 20 moves), played by taps on known layouts.
    /// </summary>
    [Collection("Game")]
    public class BoardTests : IDisposable
    {
        /// <summary>
        /// Every read and write of game state in these tests goes through game.Do, and all input
        /// goes through game.Tap.
        /// </summary>
        readonly GameFixture game;

        public BoardTests(GameFixture game)
        {
            this.game = game;
        }

        /// <summary>Each test ends on the level map, where the other tests start.</summary>
        public void Dispose()
        {
            // This runs whatever screen the test stopped on (board, popup or summary), so a failed
            // assert still leaves the next test on the map.
            game.Do(() => LevelPage.Instance.screenManager.setCurrentScreen(LevelPage.Instance, false));
        }

        static GamePlay GP
        {
            get { return GamePlay.Instance; }
        }

        static GameScreen Screen
        {
            get { return ScreenManager.updateableGameScreen; }
        }

        /// <summary>
        /// These are the letter tokens for specials and obstacles in Open's layouts. Any other
        /// token except "." becomes "Move_Block" plus the token, so "1" gives Move_Block1.
        /// </summary>
        static readonly Dictionary<string, string> names = new Dictionary<string, string>
        {
            { "H", "Move_Horizontal_Blast" }, { "V", "Move_Vertical_Blast" }, { "B", "Move_Bomb_Blast" },
            { "F", "Fixed_Brick" }, { "L", "Fixed_Brick_Layer_Two" }, { "M", "Fixed_Metal" }
        };

        /// <summary>
        /// Opens level 1 as Play does and lays out a board of colours 2 and 3 in a checkerboard (no
        /// group) with the given last rows over it ("." keeps the checkerboard, a digit is a cube of
        /// that colour); the pieces that come in are all of colour 4.
        /// </summary>
        void Open(params string[] bottom)
        {
            game.Do(() =>
            {
                GamePlay.levelNumber = 1;
                LevelPage.Instance.screenManager.setCurrentScreen(GP, false);
                for (int i = 0; i < 9; i++)
                {
                    for (int j = 0; j < 8; j++)
                    {
                        // The colour alternates with the parity of row plus column, so no two
                        // neighbours match. For example, (0,0) is Move_Block2 and (0,1) and (1,0)
                        // are Move_Block3.
                        GamePlay._matrix[i, j] = "Move_Block" + (2 + (i + j) % 2);
                    }
                }
                // The given rows end at row 8. With two strings, the first fills row 7 and the
                // second fills row 8. A string shorter than eight tokens leaves its remaining
                // cells on the checkerboard.
                for (int k = 0; k < bottom.Length; k++)
                {
                    string[] cells = bottom[k].Split(' ');
                    for (int j = 0; j < cells.Length; j++)
                    {
                        if (cells[j] != ".")
                            GamePlay._matrix[9 - bottom.Length + k, j] = names.ContainsKey(cells[j]) ? names[cells[j]] : "Move_Block" + cells[j];
                    }
                }
                // Only Move_Block4 can fall in, so the asserts can name every new piece.
                GP._random_indexes.Clear();
                GP._random_indexes.Add("Move_Block4");
            });
        }

        /// <summary>Taps the cell and waits until the board has settled after the move.</summary>
        void Tap(int row, int col)
        {
            // The wait below needs exactly one spent move. A tap that spends none would never end
            // it, so taps that should spend no move use game.Tap directly.
            int moves = game.Do(() => GamePlay.moves);
            // This is the cell's centre: cell (8,0) gives (40 + 25, 190 + 400 + 25) = (65, 615),
            // the point tapped elsewhere.
            game.Tap(40 + col * 50 + 25, 190 + row * 50 + 25);
            game.WaitUntil(() => GamePlay.moves == moves - 1 && GP.canDetectTouch);
        }

        static string Cell(int row, int col)
        {
            return GamePlay._matrix[row, col];
        }

        static int Left()
        {
            // Level 1 has a single goal, so entry 0 is the count of Move_Block1 still to clear.
            return GP._list_of_target[0].Target_count;
        }

        [Fact]
        public void AGroupOfTwoOrMoreClearsAndABigOneLeavesASpecialOnTheTappedCell()
        {
            // A lone cube takes no move.
            Open("1 . . . . . . .");
            // The point (65, 615) is cell (8,0), a lone colour-1 cube among checkerboard
            // neighbours.
            game.Tap(65, 615);
            game.RunFrames(10);
            Assert.Equal(20, game.Do(() => GamePlay.moves));

            // Group sizes 2, 5, 7 and 9 from the bottom row; the cube above falls into a plain group's cell.
            string[] kinds = { "Move_Block3", "Move_Horizontal_Blast Move_Vertical_Blast", "Move_Bomb_Blast", "Move_Color1" };
            string[][] layouts = { new[] { "1 1" }, new[] { "1 1 1 1 1" }, new[] { "1 1 1 1 1 1 1" }, new[] { "1", "1 1 1 1 1 1 1 1" } };
            for (int k = 0; k < kinds.Length; k++)
            {
                Open(layouts[k]);
                Tap(8, 0);
                // The group size is the number of '1' tokens. The last layout has 1 + 8 = 9 cubes,
                // so the goal should drop to 1 and the score should reach 90. In the first layout
                // the tapped cell gets the old (7,0), which is Move_Block3 on the checkerboard.
                int group = string.Concat(layouts[k]).Count(ch => ch == '1');
                game.Do(() =>
                {
                    Assert.Contains(Cell(8, 0), kinds[k].Split(' '));
                    Assert.Equal(10 - group, Left());
                    Assert.Equal(group * 10, GamePlay.levelScore);
                });
            }
        }

        [Fact]
        public void PiecesFallIntoBlanksNewOnesComeInAndABesideObstacleTakesOneHit()
        {
            // The layered brick touches two cells of the group; the metal holds up what is above it.
            Open(". M", ".", ".", ".", "1 1", "L 1");
            Tap(7, 0);
            game.Do(() =>
            {
                Assert.Equal("Fixed_Brick_Layer_One", Cell(8, 0));
                // Column 0 shifts down by one. (6,0) takes the old (5,0), which is 3, and (7,0)
                // takes the old (6,0), which is 2. Row 0 gets a new Move_Block4.
                Assert.Equal(new[] { "Move_Block4", "Move_Block2", "Move_Block3", "Move_Block2" }, new[] { Cell(0, 0), Cell(1, 0), Cell(6, 0), Cell(7, 0) });
                // Under the metal, the old (4,1) to (6,1), which are 3, 2 and 3, move down into
                // rows 6 to 8. Rows 4 and 5 stay Blank because nothing passes the metal.
                Assert.Equal(new[] { "Move_Block3", "Fixed_Metal", "Blank", "Blank", "Move_Block3", "Move_Block2", "Move_Block3" }, Enumerable.Range(2, 7).Select(i => Cell(i, 1)));
                Assert.Equal(7, Left());
            });
        }

        [Fact]
        public void ARocketClearsItsColumnAndABombTheCellsTwoAway()
        {
            // Nine strings cover the whole board. Column 3 is brick from row 0 to row 7, with a
            // vertical rocket at (8,3).
            Open(". . . F", ". . . F", ". . . F", ". . . F", ". . . F", ". . . F", ". . . F", ". . . F", ". . . V");
            Tap(8, 3);
            game.Do(() =>
            {
                Assert.All(Enumerable.Range(0, 9), i => Assert.Equal("Move_Block4", Cell(i, 3)));
                // Column 2 is untouched: (i + 2) % 2 equals i % 2.
                Assert.All(Enumerable.Range(0, 9), i => Assert.Equal("Move_Block" + (2 + i % 2), Cell(i, 2)));
            });

            string walls = "F F F F F F F";
            // Columns 0 to 6 of rows 1 to 7 are brick, with the bomb at (4,3). The cells expected
            // to be Blank are those within two rows and two columns of the bomb, rows 2 to 6 and
            // columns 1 to 5.
            Open(walls, walls, walls, "F F F B F F F", walls, walls, walls, ".");
            Tap(4, 3);
            game.Do(() =>
            {
                for (int i = 1; i < 8; i++)
                {
                    for (int j = 0; j < 7; j++)
                    {
                        bool reached = i >= 2 && i <= 6 && j >= 1 && j <= 5;
                        Assert.Equal(reached ? "Blank" : "Fixed_Brick", Cell(i, j));
                    }
                }
            });
        }

        [Fact]
        public void MeetingTheGoalsWinsAndNextShowsTheStarsOnTheMap()
        {
            // The group is (7,0), (7,1) and all of row 8, ten cubes in all, which is exactly the
            // goal.
            Open("1 1 . . . . . .", "1 1 1 1 1 1 1 1");
            int opened = game.Do(() => MainPage.LevelNumber);
            game.Tap(65, 615);
            game.WaitUntil(() => Screen == GameSummary.Instance, 60);
            game.Do(() =>
            {
                Assert.True(GameSummary.isLevelComplete);
                Assert.True(GamePlay.isGameSummaryPage);
                Assert.Equal(0, GamePlay.moves);
                Assert.InRange(GamePlay.starCount, 1, 3);
                Assert.Equal(GamePlay.starCount, GamePlay.levelStar);
                // Winning level 1 opens level 2 when level 1 was the highest open level. Otherwise
                // the highest open level stays the same.
                Assert.Equal(opened == 1 ? 2 : opened, MainPage.LevelNumber);
                // The stored star count is compared as text.
                Assert.Equal(GamePlay.levelStar + "", new DBHelper.DatabaseHelperClass().ReadLevelInfo(1).Star);
            });

            // Next, once the summary has slid in.
            game.RunFrames(90);
            // This same point is Next after a win here and Retry after a loss at the end of the
            // file.
            game.Tap(240, 585);
            // On the map, entry 0 holds level 1's stars.
            game.WaitUntil(() => Screen == LevelPage.Instance && MainPage.Instance.adventure_starList_[0] == GamePlay.levelStar, 30);
        }

        [Fact]
        public void AWinLeftWithHomeKeepsItsStarsAndTheSameWinAgainPaysNothing()
        {
            // The highest open level, never won yet, played on level 1's board.
            int level = game.Do(() => MainPage.LevelNumber);
            Action win = () =>
            {
                Open("1 1 . . . . . .", "1 1 1 1 1 1 1 1");
                // This is set after Open, so the board stays level 1's while the result is
                // recorded for the chosen level.
                game.Do(() => GamePlay.levelNumber = level);
                game.Tap(65, 615);
                game.WaitUntil(() => Screen == GameSummary.Instance, 60);
            };
            win();
            int stars = game.Do(() => GamePlay.levelStar);
            int coins = game.Do(() => MainPage.TotalCoins);

            // Home, once the summary has slid in.
            game.RunFrames(90);
            game.Tap(407, 190);
            game.WaitUntil(() => Screen == LevelPage.Instance, 30);
            // The star list is indexed from zero, so the chosen level sits at level - 1.
            Assert.Equal(stars, game.Do(() => MainPage.Instance.adventure_starList_[level - 1]));

            win();
            game.Do(() =>
            {
                Assert.Equal(stars, GamePlay.levelStar);
                // The repeated win pays no coins, and the database still holds one row for the
                // level.
                Assert.Equal(0, GameSummary.coin_given);
                Assert.Equal(coins, MainPage.TotalCoins);
                Assert.Single(new DBHelper.DatabaseHelperClass().ReadLevelInformation(), row => row.Level == level + "");
            });
        }

        [Fact]
        public void RunningOutOfMovesLosesWhenTheOffersAreDeclinedAndRetryStartsAgain()
        {
            Open("1 1 . . . . . .");
            // The only move left clears two cubes, which leaves 8 of the 10 goal cubes.
            game.Do(() => GamePlay.moves = 1);
            game.Tap(65, 615);
            game.WaitUntil(() =>
            {
                // Any offer shown when the moves run out is declined with the back key until the
                // summary appears.
                if (Screen == BuyScreen.Instance || Screen == RewardVideoPopUp.Instance)
                    GP.screenManager.onBackKey();
                return Screen == GameSummary.Instance;
            }, 30);
            Assert.False(game.Do(() => GameSummary.isLevelComplete));

            // Retry, once the summary has slid in.
            game.RunFrames(90);
            game.Tap(240, 585);
            // Retry must restore all 20 moves and leave the summary before touches are accepted
            // again.
            game.WaitUntil(() => Screen == GP && GamePlay.moves == 20 && !GamePlay.isGameSummaryPage && GP.canDetectTouch, 30);
        }
    }
}
