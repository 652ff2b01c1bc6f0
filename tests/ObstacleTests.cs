using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Shared;
using Xunit;

namespace Toy_Blast.Tests
{
    /// <summary>
    /// The obstacle families on small hand-made boards: hits go through Block.DeleteBlockFromList
    /// as the board's taps and blasts send them, and the board's obstacle steps are GamePlay's
    /// own (Obstacles_Setup, Obstacles_AfterMove, Obstacles_AfterBoardSettled).
    /// </summary>
    [Collection("Game")]
    public class ObstacleTests : IDisposable
    {
        readonly GameFixture game;

        public ObstacleTests(GameFixture game)
        {
            this.game = game;
        }

        /// <summary>Each test ends on the level map, where the other tests start.</summary>
        public void Dispose()
        {
            game.Do(() => ScreenManager._instance.setCurrentScreen(LevelPage.Instance, false));
        }

        static GamePlay GP
        {
            get { return GamePlay.Instance; }
        }

        /// <summary>
        /// Loads a board given row by row (cell names separated by spaces) and the goals as
        /// (target code, count) pairs, the way LevelMatrix leaves a level.
        /// </summary>
        static void Board(int[] goals, params string[] lines)
        {
            // The board is made off screen, with the level page shown.
            if (Shared.ScreenManager.updateableGameScreen != Shared.LevelPage.Instance)
            {
                GP.screenManager.setCurrentScreen(Shared.LevelPage.Instance);
            }
            int rows = lines.Length, cols = lines[0].Split(' ').Length;
            GamePlay.rows = rows;
            GamePlay.cols = cols;
            GamePlay._matrix = new string[rows, cols];
            GamePlay._block_type_matrix = new string[rows, cols];
            GP._is_adjacent_touch = new bool[rows, cols];
            GP._Bubble_matrix = new bool[rows, cols];
            GP._ufo_matrix = new bool[rows, cols];
            GP._is_toy_matrix = new bool[rows, cols];
            GP._bombMovesMatrix = new int[rows, cols];
            for (int i = 0; i < rows; i++)
            {
                string[] names = lines[i].Split(' ');
                for (int j = 0; j < cols; j++)
                {
                    GamePlay._matrix[i, j] = names[j];
                    GamePlay._block_type_matrix[i, j] = "";
                    GP._bombMovesMatrix[i, j] = -1;
                }
            }
            GP._list_of_target.Clear();
            GP._listOfCollect.Clear();
            GP._xml_animations.Clear();
            GP._xml_animations_to_complete.Clear();
            GP._max_element_in_board.Clear();
            for (int k = 0; k < goals.Length; k += 2)
            {
                GP._list_of_target.Add(new Target(goals[k], goals[k + 1], k / 2, GamePlay.rotor_leaf));
            }
        }

        /// <summary>One pass of hits over the cells given as (row, col) pairs.</summary>
        static void Hit(params int[] cells)
        {
            Array.Clear(GP._is_adjacent_touch);
            for (int k = 0; k < cells.Length; k += 2)
            {
                new Block(cells[k], cells[k + 1]).DeleteBlockFromList(cells[k], cells[k + 1]);
            }
        }

        /// <summary>
        /// The board's frames as far as the obstacles go: the tweens run and the obstacles update.
        /// </summary>
        static void Frames(int count)
        {
            for (int frame = 0; frame < count; frame++)
            {
                GP.screenManager.tweenManager.update(1f / 60f);
                GP.Obstacles_Update(new GameTime());
            }
        }

        static int Left(string goal)
        {
            return GP._list_of_target.First(t => t.Index == goal).Target_count;
        }

        static int Count(Func<string, bool> test)
        {
            return GamePlay._matrix.Cast<string>().Count(test);
        }

        [Fact]
        public void LayeredAndCagedPiecesLoseOneLayerAHitAndTheirGoalsCountDown()
        {
            game.Do(() =>
            {
                Board(new[] { 9, 1, 79, 1, 107, 1, 68, 1, 50, 3, 77, 1, 97, 1, 90, 1, 80, 1 },
                    "Fixed_Brick_Layer_Two Fixed_Cage_Ice Move_Pumpkin_One Move_Cat_Close",
                    "Fixed_Easter_Egg Move_Ufo_One Move_Fly_Lock3 Fixed_Jar2");
                GP.Obstacles_Setup();
                int[] all = { 0, 0, 0, 1, 0, 2, 0, 3, 1, 0, 1, 1, 1, 2, 1, 3 };

                // A pass that reaches the caged ice and the caged egg twice opens only their cages.
                Hit(all.Concat(new[] { 0, 1, 1, 0 }).ToArray());
                Assert.Equal(new[] { "Fixed_Brick_Layer_One", "Fixed_Ice", "Move_Pumpkin_Two", "Move_Cat_Open", "Move_Easter_Egg", "Move_Ufo_Two", "Move_Fly3", "Move_Jar2" }, GamePlay._matrix.Cast<string>());
                Assert.Equal(0, Left("Cage"));
                Assert.True(GP._ufo_matrix[1, 1]);

                Hit(all);
                Assert.Equal(new[] { "Fixed_Brick", "Blank", "Move_Pumpkin_Three", "Blank", "Move_Chocolate_Egg", "Blank", "Blank", "Blank" }, GamePlay._matrix.Cast<string>());
                Assert.Empty(GP._listOfIce);

                Hit(all);
                Assert.Equal(8, Count(n => n == "Blank"));
                Assert.All(GP._list_of_target, t => Assert.Equal(0, t.Target_count));
            });
        }

        [Fact]
        public void StacksStatuesAndBowlingBoardsTakeTheHitsOnTheirCellsUntilTheyAreGone()
        {
            game.Do(() =>
            {
                GamePlay.stack_ring_count = 2;
                Board(new[] { 479, 1, 729, 1, 169, 8 },
                    "Fixed_Stack Fixed_Stack Fixed_Ring Fixed_Ring Fixed_Bowling Fixed_Bowling",
                    "Fixed_Stack Fixed_Stack Fixed_Ring Fixed_Ring Fixed_Bowling Fixed_Bowling");
                GP.Obstacles_Setup();
                Assert.Single(GP._listOfStack);
                Assert.Single(GP._listOfStatue);
                Assert.Single(GP._listOfBowling);
                int[] all = Enumerable.Range(0, 12).SelectMany(k => new[] { k / 6, k % 6 }).ToArray();

                // A pass takes one ring however many of the stack's cells it reaches, a crack from
                // each statue cell and a slice for each plate cell.
                Hit(all);
                Assert.Equal(1, Left("Tube"));
                Assert.Equal(0, Left("Ring"));
                Assert.Empty(GP._listOfStatue);
                Assert.Equal(4, Left("Bowling_Pin"));
                Assert.Equal("Fixed_Stack", GamePlay._matrix[1, 1]);

                Assert.False(GP.Obstacles_AfterBoardSettled());
                Hit(all);
                Assert.Equal(0, Left("Tube"));
                Assert.Equal(0, Left("Bowling_Pin"));
                Assert.Empty(GP._listOfBowling);
                Assert.Equal(12, Count(n => n == "Blank"));

                // A pin thrown at 80 degrees with the launch velocity of 1 drifts cos 80 to the
                // right each frame.
                ProjectileMotion pin = new ProjectileMotion("Bowling_Pin", 100, 500, 1, 80, 5);
                for (int frame = 0; frame < 10; frame++)
                {
                    pin.Update();
                }
                Assert.InRange(pin.currX, 101.7f, 101.8f);
            });
        }

        [Fact]
        public void FixedItemsClaimTheHitsAndDoTheirWorkWhenTheBoardSettles()
        {
            game.Do(() =>
            {
                Board(new[] { 77, 6, 10, 1, 7, 1, 128, 1 },
                    "Fixed_Egg_Carton Fixed_Egg_Carton Fixed_Washer Fixed_Washer Fixed_Canon Fixed_Canon",
                    "Fixed_Egg_Carton Fixed_Egg_Carton Fixed_Washer Fixed_Washer Fixed_Canon Fixed_Canon",
                    "Fixed_LaunchPad Fixed_LaunchPad Move_Block1 Move_Block2 Move_Block3 Move_Block4",
                    "Fixed_LaunchPad Fixed_LaunchPad Move_Block5 Move_Block1 Move_Block2 Move_Block3");
                GP.Obstacles_Setup();
                Assert.Equal(4, GP._list_of_fixed_items.Count);

                Hit(0, 0, 1, 3, 0, 4, 3, 1);
                Assert.Equal(12, Count(n => n.StartsWith("Fixed_Egg") || n.StartsWith("Fixed_Washer") || n.StartsWith("Fixed_Canon")));
                Assert.Equal(4, GP._list_of_matrix_update.Count);

                GP.Obstacles_AfterBoardSettled();
                Assert.Empty(GP._list_of_matrix_update);
                Assert.Equal(1, GP._Bubble_matrix.Cast<bool>().Count(b => b));
                Assert.Equal(1, Count(n => n == "Move_Beach"));
                Assert.Equal(0, Left("Move_Toy_Five"));

                // The carton holds six eggs; each broken egg lets a chick out when its animation ends.
                for (int move = 0; move < 5; move++)
                {
                    Hit(1, 1);
                    GP.Obstacles_AfterBoardSettled();
                }
                while (GP._xml_animations_to_complete.Count > 0)
                {
                    GP._xml_animations_to_complete[0].UpdateForComplete(0);
                }
                Assert.Equal(0, Left("Chicken"));
                Assert.Equal("Blank", GamePlay._matrix[1, 1]);
                Hit(0, 0);
                Assert.Empty(GP._list_of_matrix_update);
            });
        }

        [Fact]
        public void ATimerBombCountsDownWithTheMovesAndLosesTheLevelAtZero()
        {
            Vector2 tap = Vector2.Zero;
            game.Do(() =>
            {
                // Level 9 (hats and timer bombs), opened as Play on its panel opens it.
                GamePlay.levelNumber = 9;
                GP.Initialize();
                GP.screenManager.setCurrentScreen(GP);
                Assert.Equal(12, GP._bombMovesMatrix[2, 3]);

                // Cubes with no two alike side by side but one group at the bottom left, and two
                // bombs away from it with one and two moves left.
                for (int i = 0; i < GamePlay.rows; i++)
                {
                    for (int j = 0; j < GamePlay.cols; j++)
                    {
                        GamePlay._matrix[i, j] = "Move_Block" + ((i + 2 * j) % 4 + 1);
                        GP._bombMovesMatrix[i, j] = -1;
                    }
                }
                GamePlay._matrix[8, 1] = "Move_Block1";
                GamePlay._matrix[2, 3] = "Move_Block_Bmb1";
                GP._bombMovesMatrix[2, 3] = 1;
                GamePlay._matrix[5, 3] = "Move_Block_Bmb3";
                GP._bombMovesMatrix[5, 3] = 2;
                tap = new Vector2(GamePlay.leftGap + GamePlay.imageWidth / 2, GamePlay.upperGap + 8 * GamePlay.imageHeight + GamePlay.imageHeight / 2);
            });
            game.WaitUntil(() => GP.canDetectTouch);
            game.Tap(tap.X, tap.Y);

            // The move runs the bomb out: its blast ends in the failed summary.
            game.WaitUntil(() => Shared.ScreenManager.updateableGameScreen == Shared.GameSummary.Instance);
            game.Do(() =>
            {
                Assert.Equal(24, GamePlay.moves);
                Assert.Equal(1, GP._bombMovesMatrix[5, 3]);
                Assert.False(Shared.GameSummary.isLevelComplete);
                Assert.True(GamePlay.isGameSummaryPage);
                GP.screenManager.setCurrentScreen(Shared.LevelPage.Instance);
            });
        }

        [Fact]
        public void IceSpreadsAfterAMoveThatBrokeNoneAndToysSoapHatsAndRotorsDoTheirPart()
        {
            game.Do(() =>
            {
                // Ice left alone freezes a neighbour; a move that breaks ice stops it.
                Board(new[] { 79, 5 }, "Fixed_Ice Move_Block1", "None Move_Block2");
                GP.Obstacles_Setup();
                GP.Obstacles_AfterMove();
                Assert.Equal("Fixed_Ice", GamePlay._matrix[0, 1]);
                Assert.Equal(2, GP._listOfIce.Count);
                Hit(0, 0);
                GP.Obstacles_AfterMove();
                Assert.Single(GP._listOfIce);
                Assert.Equal("Move_Block2", GamePlay._matrix[1, 1]);

                // A toy leaves from the lowest cell of its column.
                Board(new[] { 8, 1 }, "Move_Block2 Move_Toy_One", "Move_Toy_One Move_Block1", "None Move_Block3");
                GP.Obstacles_Setup();
                Assert.True(GP.Obstacles_AfterBoardSettled());
                Assert.Equal("Blank", GamePlay._matrix[1, 0]);
                Assert.Equal("Move_Toy_One", GamePlay._matrix[0, 1]);
                Assert.Equal(0, Left("Move_Toy_One"));
                Assert.False(GP.Obstacles_AfterBoardSettled());

                // Soap bursts into bubbles around it; a bubble pops with its block. A hat leaves a
                // block of one of the level's colours.
                Board(new[] { 10, 8, 30, 1 }, "Move_Block1 Move_Block1 Move_Block1", "Move_Block1 Move_Soap Move_Hat2", "Move_Block1 Move_Block1 None");
                GP._max_element_in_board.Add("Move_Soap", 0);
                GP._initial_indexes.Clear();
                GP._initial_indexes.Add(4);
                GP.Obstacles_Setup();
                Hit(1, 1);
                Assert.Equal(7, GP._Bubble_matrix.Cast<bool>().Count(b => b));
                Hit(0, 0, 1, 2);
                Assert.Equal(7, Left("Bubble"));
                Assert.Equal(0, Left("Hat"));
                Assert.Equal("Move_Block4", GamePlay._matrix[1, 2]);

                // A rotor takes a leaf for each new colour matched beside it, then leaves.
                GamePlay.rotor_leaf = 4;
                Board(new[] { 69, 1 }, "Move_Block1 Fixed_Rotor Move_Block2", "Move_Block3 Move_Block4 Move_Block4");
                GP.Obstacles_Setup();
                GP.Obstacles_Matched(0, 0, "Move_Block1");
                GP.Obstacles_Matched(0, 2, "Move_Block2");
                GP.Obstacles_Matched(1, 1, "Move_Block4");
                GP.Obstacles_Matched(1, 2, "Move_Block4");
                Frames(60);
                Assert.Equal("Fixed_Rotor", GamePlay._matrix[0, 1]);
                GP.Obstacles_Matched(0, 0, "Move_Block3");
                // The board waits for the last leaf to land before it judges the moves.
                Assert.True(GP.Obstacles_AfterBoardSettled());
                Frames(60);
                Assert.Equal("Blank", GamePlay._matrix[0, 1]);
                Assert.Equal(0, Left("Four_Colored_Rotor"));
            });
        }
    }
}
