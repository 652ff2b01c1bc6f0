/*
 * Draws and hit-tests one episode row on the level-selection page. The row is a 450-pixel-wide
 * header that can expand into a 4-by-5 grid of the episode's 20 levels. Draw renders the header,
 * the progress bar or chest/medal status and, when expanded, Draw_Levels. TouchDetection repeats
 * the same layout offsets to turn a tap into a return code. InitializeBar sets up the progress
 * bar, and Update, called once per frame, grows it one pixel at a time and opens the episode chest
 * when the count reaches 20.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Toy_Blast;
using Microsoft.Xna.Framework.Input.Touch;
using MonoGame.Framework;
using TweenEngine;
using TweenAccesors;

namespace Shared
{
    class LevelPageButton : StaticThing
    {
        public bool is_episode_open;

        /// <summary>
        /// Toggled only by TouchDetection; chooses between the 429-pixel-tall panel with the level
        /// grid and the 68-pixel header.
        /// </summary>
        public bool is_expand;

        /// <summary>
        /// Extra row height: set to 362 on expanding and back to 0 on collapsing, together with
        /// is_expand.
        /// </summary>
        public int y_gap = 0;

        public int episode_num;

        /// <summary>
        /// Scratch field reused by TouchDetection and Draw_Levels for the top-left corner of each
        /// grid button.
        /// </summary>
        Vector2 levelButtonPosition;

        /// <summary>
        /// Size of one level button for hit tests and layout; the grid steps 80 by 84 pixels, which
        /// leaves 6- and 4-pixel gaps.
        /// </summary>
        public static int button_width = 74;

        public static int button_height = 80;

        /// <summary>
        /// Drawn width of the progress bar in pixels, used as the width of the cropped source
        /// rectangle.
        /// </summary>
        float bar_length;

        /// <summary>
        /// Width the bar grows toward; only set by the non-reinitialize path of InitializeBar.
        /// </summary>
        float max_bar_length;

        public bool is_episode_complete;

        bool is_update_bar;

        /// <summary>
        /// Shown as the n/20 label and compared with 20 when the bar animation ends.
        /// </summary>
        int total_level_cleared = 0;

        public bool isEpisodeChestOpen;

        public void Update()
        {
            // Each call adds one pixel, so the animation takes as many frames as the gap is wide.
            // For example, with a 400-pixel bar sprite one tile is 20, and going from 4 to 5
            // levels moves from 80 to 100 in 19 steps plus a final clamp.
            if (is_update_bar)
            {
                if (bar_length + 1 < max_bar_length)
                {
                    bar_length += 1;
                }
                else
                {
                    // The clamp also covers a fractional one_tile, where one more pixel would
                    // overshoot.
                    bar_length = max_bar_length;
                    is_update_bar = false;

                    // The chest only opens when an animation ends at exactly 20 cleared; the
                    // reinitialize path never gets here because it doesn't set is_update_bar.
                    if (total_level_cleared == 20)
                    {
                        isEpisodeChestOpen = true;
                        LevelPage.Instance.UpdateEpisodeChestStatus();
                        LevelPage.Instance.OpenNewEpisode(episode_num);
                    }
                }
            }
        }

        public void InitializeBar(int cleared_level, bool isLevelPageReinitialize = false)
        {
            // Does nothing for a locked or completed episode, whose status is drawn from fixed
            // sprites instead.
            if (is_episode_open && !is_episode_complete)
            {
                if (isLevelPageReinitialize)
                {
                    // The bar sprite's width is split into 20 tiles, one per level in the episode.
                    float one_tile = GamePlay._sprites["episode_bar"]._source.Width / 20f;
                    // Shows the state before the latest clear, cleared_level - 1 tiles, without
                    // animating; max_bar_length and is_update_bar keep their previous values.
                    bar_length = one_tile * (cleared_level - 1);
                    total_level_cleared = cleared_level - 1;
                }
                else
                {
                    float one_tile = GamePlay._sprites["episode_bar"]._source.Width / 20f;
                    // Starts the bar one tile short, and Update then grows it to cleared_level
                    // tiles.
                    max_bar_length = one_tile * cleared_level;
                    bar_length = one_tile * (cleared_level - 1);
                    is_update_bar = true;
                    total_level_cleared = cleared_level;
                }
            }
        }

        internal void Draw(SpriteBatch spriteBatch, Vector2 extra_position)
        {
            Texture2D texture = LevelPage.Instance.level_asset;
            if (is_episode_open)
            {
                if (is_expand)
                {
                    // The expanded panel is 450 by 429 pixels; collapsed and locked headers are
                    // 450 by 68.
                    spriteBatch.Draw(texture, Rectangle((int)extra_position.X, (int)extra_position.Y, 450, 429), GamePlay._sprites["level_page"]._source, Color.White);
                    Draw_Levels(spriteBatch, extra_position);
                }
                else
                {
                    spriteBatch.Draw(texture, Rectangle((int)extra_position.X, (int)extra_position.Y, 450, 68), GamePlay._sprites["episode_unlock"]._source, Color.White);
                }
                // An open chest takes priority over a completed episode; otherwise the animated
                // bar and its label are drawn.
                if (isEpisodeChestOpen)
                {
                    spriteBatch.Draw(texture, extra_position + Vector2(335, 32), GamePlay._sprites["episode_bar"]._source, Color.White, 0, GamePlay._sprites["episode_bar"].center, 1, SpriteEffects.None, 0f);
                    spriteBatch.Draw(texture, extra_position + Vector2(335, 32), GamePlay._sprites["open_label"]._source, Color.White, 0, GamePlay._sprites["open_label"].center, 1, SpriteEffects.None, 0f);
                    // The gift box is offset by the Location of LevelPage's gift_box_effect, so it
                    // moves with that value.
                    spriteBatch.Draw(texture, extra_position + Vector2(400, 32) + LevelPage.Instance.gift_box_effect.Location, GamePlay._sprites["gift_box"]._source, Color.White, 0, GamePlay._sprites["gift_box"].center, 0.675f, SpriteEffects.None, 0f);
                }
                else if (is_episode_complete)
                {
                    spriteBatch.Draw(texture, extra_position + Vector2(335, 32), GamePlay._sprites["episode_bar"]._source, Color.White, 0, GamePlay._sprites["episode_bar"].center, 1, SpriteEffects.None, 0f);
                    spriteBatch.Draw(texture, extra_position + Vector2(335, 32), GamePlay._sprites["complete_lable"]._source, Color.White, 0, GamePlay._sprites["complete_lable"].center, 1, SpriteEffects.None, 0f);
                    spriteBatch.Draw(texture, extra_position + Vector2(415, 35), GamePlay._sprites["complete_medal"]._source, Color.White, 0, GamePlay._sprites["complete_medal"].center, 0.85f, SpriteEffects.None, 0f);
                }
                else
                {
                    // Crops the bar source to bar_length pixels from its left edge. The origin is
                    // still the full sprite's center, so the left edge stays put while the bar
                    // grows to the right.
                    spriteBatch.Draw(texture, extra_position + Vector2(335, 32), Rectangle(GamePlay._sprites["episode_bar"]._source.X, GamePlay._sprites["episode_bar"]._source.Y, (int)(bar_length), GamePlay._sprites["episode_bar"]._source.Height), Color.White, 0, GamePlay._sprites["episode_bar"].center, 1, SpriteEffects.None, 0f);
                    // Uses half the measured label size as origin, so the text is centered on that
                    // point at any scale.
                    spriteBatch.DrawString(ScreenManager.GameFont, total_level_cleared + "/20", extra_position + Vector2(335, 34), Color.White, 0, Vector2(ScreenManager.GameFont.MeasureString(total_level_cleared + "/20").X / 2, ScreenManager.GameFont.MeasureString(total_level_cleared + "/20").Y / 2), 0.4f, SpriteEffects.None, 0f);
                    spriteBatch.Draw(texture, extra_position + Vector2(400, 32), GamePlay._sprites["gift_box"]._source, Color.White, 0, GamePlay._sprites["gift_box"].center, 0.675f, SpriteEffects.None, 0f);
                }
            }
            else
            {
                spriteBatch.Draw(texture, Rectangle((int)extra_position.X, (int)extra_position.Y, 450, 68), GamePlay._sprites["lock_episode"]._source, Color.White);
            }

            string number = episode_num + "";
            // The episode number is drawn over every header state, 152 pixels in from the left.
            GamePlay.Instance.DrawNumber(number, "episode_", extra_position + Vector2(152, 32), 0.7f, 17f);
        }

        /// <summary>
        /// Returns 200 for a tap on an open chest or on a locked header, 300 after collapsing, 100
        /// after expanding, 1 to 20 for a level button within this episode, and -1 otherwise.
        /// start_position must match the position passed to Draw for the rectangles to line up.
        /// </summary>
        public int TouchDetection(Vector2 touch_position, Vector2 start_position, ScreenManager screenManager)
        {
            if (is_episode_open)
            {
                // The 125-by-45 chest area at (265, 10) lies inside the header, so it is tested
                // first, which keeps a chest tap from toggling the row.
                if (isEpisodeChestOpen && screenManager.checkPoints(Rectangle((int)start_position.X + 265, (int)start_position.Y + 10, 125, 45)))
                {
                    LevelPage.Instance.InitializeChestReward(episode_num);
                    return 200;
                }
                else if (is_expand)
                {
                    // A tap on an expanded row's header collapses it before any grid button is
                    // tested.
                    if (screenManager.checkPoints(Rectangle((int)start_position.X, (int)start_position.Y, 450, 68)))
                    {
                        is_expand = false;
                        y_gap = 0;
                        return 300;
                    }
                    else
                    {
                        for (int i = 0; i < 4; i++)
                        {
                            for (int j = 0; j < 5; j++)
                            {
                                // Same offsets as Draw_Levels: column j at x + 27 + 80j and row i
                                // at y + 78 + 84i, so the first row begins below the 68-pixel
                                // header.
                                levelButtonPosition.X = start_position.X + 27f + 80 * j;
                                levelButtonPosition.Y = start_position.Y + 78f + 84 * i;
                                Rectangle levelButtonBounds = new Rectangle((int)levelButtonPosition.X, (int)levelButtonPosition.Y, button_width, button_height);
                                if (screenManager.checkPoints(levelButtonBounds, touch_position))
                                {
                                    // Row-major index within the episode: row 2, column 3 gives 5
                                    // * 2 + 3 + 1 = 14.
                                    return (5 * i) + j + 1;
                                }
                            }
                        }
                    }
                }
                else
                {
                    if (screenManager.checkPoints(Rectangle((int)start_position.X, (int)start_position.Y, 450, 68)))
                    {
                        is_expand = true;
                        y_gap = 362;
                        return 100;
                    }
                }
            }
            else
            {
                // A locked row returns the same 200 code as a chest tap; is_episode_open tells the
                // two apart.
                if (screenManager.checkPoints(Rectangle((int)start_position.X, (int)start_position.Y, 450, 68)))
                {
                    return 200;
                }
            }
            return -1;
        }

        public void Draw_Levels(SpriteBatch spriteBatch, Vector2 start_position)
        {
            // Read once per draw; a level of 0 is treated as 1, so the first level always shows as
            // current.
            int current_level_num = MainPage.LevelNumber;
            for (int i = 0; i < 4; i++)
            {
                for (int j = 0; j < 5; j++)
                {
                    levelButtonPosition.X = start_position.X + 27f + 80 * j;
                    levelButtonPosition.Y = start_position.Y + 78f + 84 * i;
                    // Global level number: episode 3, row 1, column 2 gives 40 + 5 + 2 + 1 = 48.
                    int level_number = ((episode_num - 1) * 20) + ((5 * i) + j + 1);
                    if (current_level_num == 0)
                    {
                        current_level_num = 1;
                    }
                    // Levels up to the current one are unlocked: the current level gets the
                    // unlock_level sprite and earlier ones get cleared_level.
                    if (current_level_num >= level_number)
                    {
                        if (level_number == current_level_num)
                        {
                            spriteBatch.Draw(LevelPage.Instance.level_asset, levelButtonPosition + Vector2(button_width / 2, button_height / 2), GamePlay._sprites["unlock_level"]._source, Color.White, 0, GamePlay._sprites["unlock_level"].center, 0.725f, SpriteEffects.None, 0f);
                        }
                        else
                        {
                            spriteBatch.Draw(LevelPage.Instance.level_asset, levelButtonPosition + Vector2(button_width / 2, button_height / 2), GamePlay._sprites["cleared_level"]._source, Color.White, 0, GamePlay._sprites["cleared_level"].center, 0.725f, SpriteEffects.None, 0f);
                        }
                        string number = level_number + "";
                        // Centers the digits at 17 pixels each with integer division: "48" gives
                        // (74 - 34) / 2 + 9 = 29 pixels in.
                        GamePlay.Instance.DrawNumber(number, "episode_", levelButtonPosition + Vector2((button_width - (17 * number.Length)) / 2 + 9, 32), 0.7f, 17f);


                        // Stars are looked up zero-based, so level 48 reads index 47. Values 1 to
                        // 3 draw that many stars (left tilted -20 degrees, middle upright, right
                        // +20), and any other value draws none.
                        switch (MainPage.Instance.adventure_starList_[level_number - 1])
                        {
                            case 1:
                                spriteBatch.Draw(LevelPage.Instance.level_asset, levelButtonPosition + Vector2(14.5f, button_height - 14), GamePlay._sprites["level_page_16"]._source, Color.White, MathHelper.ToRadians(-20), GamePlay._sprites["level_page_16"].center, 0.74f, SpriteEffects.None, 0f);
                                break;
                            case 2:
                                spriteBatch.Draw(LevelPage.Instance.level_asset, levelButtonPosition + Vector2(37.5f, button_height - 17), GamePlay._sprites["level_page_16"]._source, Color.White, 0, GamePlay._sprites["level_page_16"].center, 0.74f, SpriteEffects.None, 0f);
                                spriteBatch.Draw(LevelPage.Instance.level_asset, levelButtonPosition + Vector2(14.5f, button_height - 14), GamePlay._sprites["level_page_16"]._source, Color.White, MathHelper.ToRadians(-20), GamePlay._sprites["level_page_16"].center, 0.74f, SpriteEffects.None, 0f);
                                break;
                            case 3:
                                spriteBatch.Draw(LevelPage.Instance.level_asset, levelButtonPosition + Vector2(37.5f, button_height - 17), GamePlay._sprites["level_page_16"]._source, Color.White, 0, GamePlay._sprites["level_page_16"].center, 0.74f, SpriteEffects.None, 0f);
                                spriteBatch.Draw(LevelPage.Instance.level_asset, levelButtonPosition + Vector2(14.5f, button_height - 14), GamePlay._sprites["level_page_16"]._source, Color.White, MathHelper.ToRadians(-20), GamePlay._sprites["level_page_16"].center, 0.74f, SpriteEffects.None, 0f);
                                spriteBatch.Draw(LevelPage.Instance.level_asset, levelButtonPosition + Vector2(61.5f, button_height - 14), GamePlay._sprites["level_page_16"]._source, Color.White, MathHelper.ToRadians(20), GamePlay._sprites["level_page_16"].center, 0.74f, SpriteEffects.None, 0f);
                                break;
                        }
                    }
                    else
                    {
                        // Locked levels show the lock sprite, with the number 4 pixels further
                        // left than in the unlocked layout.
                        spriteBatch.Draw(LevelPage.Instance.level_asset, levelButtonPosition + Vector2(button_width / 2, button_height / 2), GamePlay._sprites["lock_level"]._source, Color.White, 0, GamePlay._sprites["lock_level"].center, 0.725f, SpriteEffects.None, 0f);
                        string number = level_number + "";
                        GamePlay.Instance.DrawNumber(number, "episode_", levelButtonPosition + Vector2((button_width - (17 * number.Length)) / 2 + 5, 32), 0.7f, 17f);
                    }
                }
            }
        }
    }
}
