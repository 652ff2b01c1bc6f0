using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Shared;

namespace Toy_Blast
{
    /// <summary>
    /// Boosters from the level page, the in-game tools and the offers made when the moves run out.
    /// </summary>
    partial class GamePlay
    {
        /// <summary>
        /// Tools in the order of MainPage._power_count and is_power_active: Hammer, Row Cleaner,
        /// Column Cleaner, Color Crystal, Color Changer (PowerAddScreen's titles 0..4).
        /// </summary>
        const int hammer = 0, row_cleaner = 1, col_cleaner = 2, crystal = 3, cube_changer = 4;

        /// <summary>
        /// The level at which each tool unlocks, with one to start with, as the level page unlocks
        /// its boosters at level 7 (LevelPage.EnablePowers).
        /// </summary>
        static readonly int[] tool_unlock_level = { 2, 3, 4, 5, 6 };

        /// <summary>
        /// The bar sits under the board, above the bottom banner; bottom_powers_down_shift lowers
        /// it. Slot i is centred at x = 40 + 80 * i, the free power video at x = 440.
        /// </summary>
        const int tools_bar_y = 705, tools_slot_size = 78;

        /// <summary>The tool picked on the bar, -1 for none.</summary>
        int selected_tool = -1;

        /// <summary>Places the boosters chosen on the level page, at the start of a level.</summary>
        internal void Powers_Setup()
        {
            selected_tool = -1;
            canGoFurther = false;
            is_free_power = false;

            for (int i = 0; i < is_power_active.Length; i++)
            {
                if (!is_power_active[i] && levelNumber >= tool_unlock_level[i])
                {
                    is_power_active[i] = true;
                    MainPage._power_count[i] += 1;
                    MainPage.UpdateDatabaseInfo(i, 1, 4, 0);
                    MainPage.UpdateDatabaseInfo(i, MainPage._power_count[i], 2, MainPage.TotalCoins);
                }
            }

            // The boosters were spent when Play was pressed; a retry of the same level does not
            // place them again.
            if (LevelPage.camefromLevelPage)
            {
                LevelPage.camefromLevelPage = false;
                bool[] selected = LevelPage.Instance.selected_power;
                Generate_Random_Powers(selected[0], selected[1], selected[2]);
            }
        }

        /// <summary>A tap on the tools bar or with a tool selected; true when it was taken.</summary>
        internal bool Powers_HandleTap(Vector2 position)
        {
            int y = tools_bar_y + bottom_powers_down_shift - tools_slot_size / 2;
            for (int i = 0; i < is_power_active.Length; i++)
            {
                if (new Rectangle(40 + 80 * i - tools_slot_size / 2, y, tools_slot_size, tools_slot_size).Contains(position))
                {
                    SelectTool(i);
                    return true;
                }
            }

            if (screenManager.Is_Any_Vidoe_Ad_Available() && canDetectTouch && new Rectangle(400, y, 80, tools_slot_size).Contains(position))
            {
                string[] powers = { "Rotor", "Bomb", "Collect_Color_Blast" };
                _free_power_string = powers[ran.Next(0, powers.Length)];
                is_free_power = true;
                ScreenManager.free_coins = true;
                screenManager._activiy.RunOnUiThread(screenManager.ShowRewardedVideo);
                return true;
            }

            if (selected_tool == -1)
            {
                return false;
            }

            // With a tool picked, a tap on a cell uses it and a tap anywhere else puts it down.
            int row = (int)Math.Floor((position.Y - upperGap) / imageHeight);
            int col = (int)Math.Floor((position.X - leftGap) / imageWidth);
            if (row < 0 || row >= rows || col < 0 || col >= cols)
            {
                selected_tool = -1;
            }
            else if (canDetectTouch && UseTool(selected_tool, row, col))
            {
                MainPage._power_count[selected_tool]--;
                MainPage.UpdateDatabaseInfo(selected_tool, MainPage._power_count[selected_tool], 2, MainPage.TotalCoins);
                selected_tool = -1;
            }
            return true;
        }

        /// <summary>
        /// A locked tool does nothing; one with none left opens the pop-up that sells three.
        /// </summary>
        void SelectTool(int tool)
        {
            if (!is_power_active[tool])
            {
                return;
            }
            if (MainPage._power_count[tool] == 0)
            {
                selected_tool = -1;
                PowerAddScreen.Instance._selected_power = tool;
                screenManager.setCurrentScreen(PowerAddScreen.Instance, true);
            }
            else if (selected_tool == tool)
            {
                AudioManager.PlaySound("sound_tool_same");
                selected_tool = -1;
            }
            else
            {
                AudioManager.PlaySound("power_select");
                selected_tool = tool;
            }
        }

        /// <summary>
        /// Queues the tool's cells through Block, as a match does, or recolours the cube. False
        /// when the tool has nothing to act on there, so it is not spent.
        /// </summary>
        bool UseTool(int tool, int row, int col)
        {
            string name = _matrix[row, col];
            List<Point> cells = new List<Point>();

            switch (tool)
            {
                case hammer:
                    if (name != "None" && name != "Blank")
                    {
                        cells.Add(new Point(row, col));
                    }
                    break;
                case row_cleaner:
                case col_cleaner:
                    for (int i = 0; i < (tool == row_cleaner ? cols : rows); i++)
                    {
                        Point cell = tool == row_cleaner ? new Point(row, i) : new Point(i, col);
                        if (_matrix[cell.X, cell.Y] != "None" && _matrix[cell.X, cell.Y] != "Blank")
                        {
                            cells.Add(cell);
                        }
                    }
                    break;
                case crystal:
                    if (IsCube(name))
                    {
                        for (int i = 0; i < rows; i++)
                        {
                            for (int j = 0; j < cols; j++)
                            {
                                if (_matrix[i, j] == name)
                                {
                                    cells.Add(new Point(i, j));
                                }
                            }
                        }
                    }
                    break;
                case cube_changer:
                    if (IsCube(name))
                    {
                        List<string> others = _random_indexes.FindAll(index => IsCube(index) && index != name);
                        if (others.Count > 0)
                        {
                            _matrix[row, col] = others[ran.Next(0, others.Count)];
                            AudioManager.PlaySound("shuffle");
                            return true;
                        }
                    }
                    break;
            }

            if (cells.Count == 0)
            {
                return false;
            }
            AudioManager.PlaySound(tool == crystal ? "crystal" : "hammer");
            Array.Clear(_is_adjacent_touch);
            foreach (Point cell in cells)
            {
                _listOfMatchedBlock.Add(new Block(cell.X, cell.Y));
            }
            canDetectTouch = false;
            return true;
        }

        /// <summary>A plain cube: "Move_Block" and its colour digit.</summary>
        static bool IsCube(string name)
        {
            return name.StartsWith("Move_Block") && name.Length == "Move_Block".Length + 1;
        }

        /// <summary>The moves ran out with goals left: offer moves for coins, then for a video.</summary>
        internal void Powers_OutOfMoves()
        {
            is_user_rewarded = false;
            canGoFurther = false;
            screenManager.setCurrentScreen(BuyScreen.Instance, true);
        }

        /// <summary>
        /// Runs in every Update of the board: after BuyScreen's close the video is offered.
        /// </summary>
        internal void Powers_Update(GameTime gameTime)
        {
            if (canGoFurther)
            {
                canGoFurther = false;
                screenManager.setCurrentScreen(RewardVideoPopUp.Instance, true);
            }
            _video_ad.UpdatePosition(gameTime);
        }

        internal void Powers_Draw(SpriteBatch spriteBatch)
        {
            Texture2D level_asset = LevelPage.Instance.level_asset;
            for (int i = 0; i < is_power_active.Length; i++)
            {
                Vector2 pos = new Vector2(40 + 80 * i, tools_bar_y + bottom_powers_down_shift);
                if (!is_power_active[i])
                {
                    spriteBatch.Draw(level_asset, pos, _sprites["level_page_14"]._source, Color.White, 0, _sprites["level_page_14"].center, 0.6f, SpriteEffects.None, 0f);
                    continue;
                }
                spriteBatch.Draw(level_asset, pos, _sprites["level_page_2"]._source, Color.White, 0, _sprites["level_page_2"].center, 0.6f, SpriteEffects.None, 0f);
                spriteBatch.Draw(game_elements, pos, _sprites["power" + i]._source, Color.White, _sprites["power" + i].angle, _sprites["power" + i].center, 0.5f, SpriteEffects.None, 0f);
                if (selected_tool == i)
                {
                    spriteBatch.Draw(game_assets, pos + new Vector2(25, 13), _sprites["assets_9"]._source, Color.White, 0, _sprites["assets_9"].center, 0.65f, SpriteEffects.None, 0f);
                }
                else if (MainPage._power_count[i] > 0)
                {
                    string count = MainPage._power_count[i] + "";
                    DrawNumber(count, "level_", pos + new Vector2(22 - (count.Length - 1) * 8, 13), 0.425f, 16);
                }
                else
                {
                    spriteBatch.Draw(game_assets, pos + new Vector2(22, 23), _sprites["assets_7"]._source, Color.White, 0, _sprites["assets_7"].center, 0.65f, SpriteEffects.None, 0f);
                }
            }

            if (screenManager.Is_Any_Vidoe_Ad_Available())
            {
                _video_ad.Draw(new GameTime(), spriteBatch, screenManager, new Vector2(440, tools_bar_y + bottom_powers_down_shift));
            }
        }

        /// <summary>
        /// Turns a random plain cube into each booster asked for: the rocket lies either way, the
        /// disco ball takes the colour of the cube it replaces.
        /// </summary>
        public void Generate_Random_Powers(bool rotor, bool bomb, bool colorBlast)
        {
            List<Point> cubes = new List<Point>();
            for (int i = 0; i < rows; i++)
            {
                for (int j = 0; j < cols; j++)
                {
                    if (IsCube(_matrix[i, j]))
                    {
                        cubes.Add(new Point(i, j));
                    }
                }
            }

            bool[] wanted = { rotor, bomb, colorBlast };
            for (int k = 0; k < wanted.Length && cubes.Count > 0; k++)
            {
                if (!wanted[k])
                {
                    continue;
                }
                int pick = ran.Next(0, cubes.Count);
                Point cell = cubes[pick];
                cubes.RemoveAt(pick);
                string cube = _matrix[cell.X, cell.Y];
                string[] powers = { ran.Next(0, 2) == 0 ? "Move_Horizontal_Blast" : "Move_Vertical_Blast", "Move_Bomb_Blast", "Move_Color" + cube[cube.Length - 1] };
                _matrix[cell.X, cell.Y] = powers[k];
            }
        }

        /// <summary>The video for moves was watched: play goes on with 5 moves, as BuyScreen gives.</summary>
        public void RewardUserMoves()
        {
            moves = 5;
            is_user_rewarded = true;
            canDetectTouch = true;
            screenManager.swapScreen();
        }

        /// <summary>
        /// Both offers declined, or Back on either pop-up: the level fails (FailedGame closes the
        /// pop-up first).
        /// </summary>
        public void UserClosedVideoWithoutReward()
        {
            FailedGame();
        }
    }
}
