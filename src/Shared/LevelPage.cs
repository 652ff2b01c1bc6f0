/*
 * Runs the level-selection screen as a lazily created singleton. It shows 20-level episodes as a
 * scrolling list, a pre-level panel with boosters and goals, a star-chest progress bar and chest
 * reward cards. Initialize builds the episode buttons once. ReInitialize runs on each visit: it
 * marks finished episodes, expands the current one, restores chest flags from the database and
 * scrolls to the current episode. Each frame, Update reads gestures in updateLevel, hit-tests
 * stored taps in checkTapping and moves the stars earned in GamePlay into the chest bar. Draw then
 * paints list, overlays and reward cards in that fixed order. Most progress (power counts,
 * collected stars, chest flags) is written back through DatabaseHelperClass as soon as it changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Penguin_Rescue;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using TweenEngine;
using TweenAccesors;
using Toy_Blast;
using MonoGame.Extended.Particles;
using MonoGame.Extended.Particles.Modifiers.Containers;
using MonoGame.Extended.Particles.Profiles;
using MonoGame.Extended.TextureAtlases;
using MonoGame.Extended.Particles.Modifiers;
using SpriteReader;
using Android.Content;
using DBHelper;
using Toy_Blast.Code_Files;
using MonoGame.Extended;
using ClassLibrary1;
using Android.OS;
using Android.Content.PM;
using Android.Net;

namespace Shared
{
    /// <summary>
    /// Inherits screen state such as spriteBatch, gameFont, screenManager, Device_Width and
    /// Device_Height from GameScreen; only one instance exists, reached through Instance.
    /// </summary>
    sealed class LevelPage : GameScreen
    {
        /// <summary>
        /// Kept as fields alongside LevelPageButton.button_height, which is what the star
        /// positioning below actually reads.
        /// </summary>
        private int button_height = 35;
        private int button_width = 35;

        //Power in player inventory
        public int[] _power_count = new int[3];

        //Power which will be used in gameplay by player
        public bool[] selected_power = new bool[3];
        /// <summary>
        /// Per-booster unlock flags in the same slot order as _power_count. EnablePowers sets all
        /// three at once, and InitializeChestReward only offers boosters whose flag is set.
        /// </summary>
        public bool[] is_active_power = new bool[3];

        /// <summary>
        /// Highest level number the episode list is built for. Initialize starts a new episode
        /// every 20 levels from 1 up to this value.
        /// </summary>
        int Max_Level = 1140;
        /// <summary>
        /// Private so that callers go through Instance. It clears three inherited ad-availability
        /// flags so this screen shows no top, bottom or server ads.
        /// </summary>
        private LevelPage()
        {
            isTopAddAvailable = false;
            isBottomAddAvailable = false;
            isServerAddAvailable = false;
        }

        /// <summary>
        /// Creates the page on first access and returns the same object afterwards, so every screen
        /// shares its counters and flags.
        /// </summary>
        public static LevelPage Instance
        {
            get { if (levelPage == null) { levelPage = new LevelPage(); } return levelPage; }
        }
        /// <summary>
        /// One-time setup: resets layout, creates the two ad animations (one of them is handed to
        /// GamePlay), prepares the three flying star sprites and builds the episode list.
        /// </summary>
        public override void Initialize()
        {
            _tweenObject = new TweenObject();
            UpdateConfiguration();

            Total_Levels_Currently_Available = 0;

            // Sums the per-episode sizes. With every entry at 20, the total is 20 times the number
            // of entries.
            for (int i = 0; i < _level_per_episode.Length; i++)
            {
                Total_Levels_Currently_Available += _level_per_episode[i];
            }
            _video_ad = new Penguin_Rescue.SpineAnimation(new Vector2(0, 0), "lihe", 0, 0, true);

            GamePlay.Instance._video_ad = new Penguin_Rescue.SpineAnimation(new Vector2(0, 0), "lihe2", 0, 0, true);

            // Three star sprites with a -20, 0 and 20 degree tilt. InitializeStar moves and
            // rescales them before each flight, so these starting positions only matter before the
            // first flight.
            _stars[0] = new TweenTexture2D(level_asset, new Vector2(100, 580), new Vector2(0f, 0f), MathHelper.ToRadians(-20), Color.White, "level_page_16");
            _stars[1] = new TweenTexture2D(level_asset, new Vector2(240, 600), new Vector2(0f, 0f), 0, Color.White, "level_page_16");
            _stars[2] = new TweenTexture2D(level_asset, new Vector2(400, 620), new Vector2(0f, 0f), MathHelper.ToRadians(20), Color.White, "level_page_16");

            int episode = 0;
            // Builds the list only when it is empty, so calling Initialize again keeps the
            // existing buttons and their open state.
            if (_episode_buttons.Count == 0)
            {
                // The loop starts at 1 and steps by 20, so i is the first level of each episode.
                // With Max_Level 1140 that gives i = 1, 21, …, 1121, which is 57 episodes numbered
                // from 1.
                for (int i = 1; i <= Max_Level; i += 20)
                {
                    episode++;
                    // An episode is open when its first level is unlocked. For example, with
                    // MainPage.LevelNumber 25, the episodes starting at 1 and 21 are open and the
                    // rest are closed.
                    if (i <= MainPage.LevelNumber)
                    {
                        _episode_buttons.Add(new LevelPageButton() { is_episode_open = true, is_expand = false, is_episode_complete = false, episode_num = episode, y_gap = 0 });

                    }
                    else
                    {
                        _episode_buttons.Add(new LevelPageButton() { is_episode_open = false, is_expand = false, is_episode_complete = false, episode_num = episode, y_gap = 0 });
                    }
                }
            }
            base.Initialize();
        }

        /// <summary>
        /// Runs every time the screen is shown. It enables tap and free-drag gestures, clears
        /// leftover effects and reward tweens, reapplies booster unlocks and deselects all
        /// boosters. It then recomputes the episode layout, chest status, scroll limit and starting
        /// scroll position.
        /// </summary>
        public override void ReInitialize()
        {
            myGestureType = GestureType.Tap | GestureType.FreeDrag;

            box_effect.Clear();
            // Stops any reward-card tweens still running from the last visit so they do not keep
            // moving objects that InitializeChestReward will replace.
            screenManager.tweenManager.killTarget(_chest_reward[0]);
            screenManager.tweenManager.killTarget(_chest_reward[1]);
            screenManager.tweenManager.killTarget(_chest_reward[2]);

            assigned = false;

            // Copies the highest unlocked level into the shared static actualLevel. EnablePowers,
            // just below, depends on it being set first.
            actualLevel = MainPage.LevelNumber;

            // When no rewarded video is loaded, sets a static flag on ScreenManager telling it
            // that one may be loaded.
            if (!screenManager.IsRewardLoaded())
            {
                ScreenManager.can_load_reward_video = true;
            }

            EnablePowers();

            for (int i = 0; i < selected_power.Length; i++)
            {
                selected_power[i] = false;
            }

            _soundNumber = 1;

            can_detect_touch = true;
            show_star = false;
            isTap = false;

            clicked_reward = -1;

            // Walks the episodes up to the second-to-last. Any episode whose successor is open
            // counts as finished and is collapsed. The first episode whose successor is closed
            // becomes open_episode, is expanded to 20 * 18 + 2 = 362 pixels and gets its progress
            // bar. If every episode is open, no branch breaks and open_episode keeps its previous
            // value.
            for (int i = 0; i < _episode_buttons.Count - 1; i++)
            {

                if (_episode_buttons[i + 1].is_episode_open == true)
                {
                    _episode_buttons[i].is_episode_complete = true;
                    _episode_buttons[i].is_expand = false;
                    _episode_buttons[i].y_gap = 0;
                }
                else
                {
                    open_episode = i;
                    _episode_buttons[i].is_expand = true;
                    _episode_buttons[i].y_gap = 20 * 18 + 2;

                    // Fills the bar with the player's position inside the episode. Level 25 gives
                    // 25 % 20 = 5, and level 40 gives 0, which is turned into a full bar of 20. At
                    // level 1 the bar is left as is.
                    if (actualLevel > 1)
                    {
                        if (actualLevel % 20 == 0)
                        {
                            _episode_buttons[i].InitializeBar(20, true);
                        }
                        else
                        {
                            _episode_buttons[i].InitializeBar(actualLevel % 20, true);
                        }
                    }
                    break;
                }
            }

            // Must run after the loop above, because it only sets chest flags on buttons that
            // already exist.
            AssignEpisodeChestStatus();

            // Recomputed after the y_gaps change so the drag and spring-back limits match the new
            // list height.
            CalculateBoundary();

            // Starts the gift box 8 pixels up and bounces it back toward 0 in a yoyo tween that
            // repeats 1000 times. Draw adds this offset only while the star chest is open.
            gift_box_effect.Location = new Vector2(0, -8);
            Tween.to(gift_box_effect, 1, 1).target(0).ease(TweenEquations.easeOutBounce).repeatYoyo(1000, 0).start(screenManager.tweenManager);

            // Scrolls so the open episode sits at the top. It reads the open_episode chosen above,
            // so it has to come after the loop.
            ReInitializeNew();

            base.ReInitialize();
        }

        /// <summary>
        /// Restores which episode chests are ready to open. The stored value is a '#'-separated
        /// list of episode indexes, so "0#3" flags episodes 0 and 3. An empty string leaves every
        /// flag as it is.
        /// </summary>
        private void AssignEpisodeChestStatus()
        {
            DatabaseHelperClass helper = new DatabaseHelperClass();
            string str = helper.ReadKeyValue("episode_chest_status");

            if (str != "")
            {
                string[] eps = str.Split('#');
                if (eps.Length > 0)
                {
                    for (int i = 0; i < eps.Length; i++)
                    {
                        // Each stored number is used directly as a list index, so it has to be
                        // below _episode_buttons.Count.
                        int open_ep = Convert.ToInt32(eps[i]);
                        _episode_buttons[open_ep].isEpisodeChestOpen = true;
                    }
                }
            }
        }

        /// <summary>
        /// Writes the chest flags back in the format AssignEpisodeChestStatus reads. It scans from
        /// episode 0 and stops at the first closed episode, so only flags on open episodes are
        /// saved. Chest flags on episodes 0 and 2 produce "0#2", and no flags produce an empty
        /// string.
        /// </summary>
        internal void UpdateEpisodeChestStatus()
        {
            string str = "";
            for (int i = 0; i < _episode_buttons.Count; i++)
            {
                if (_episode_buttons[i].is_episode_open == false)
                {
                    break;
                }

                if (_episode_buttons[i].isEpisodeChestOpen == true)
                {
                    // The first index is written without a leading separator so that splitting on
                    // '#' gives no empty entry.
                    if (str == "")
                    {
                        str = "" + i;
                    }
                    else
                    {
                        str = str + "#" + i;
                    }
                }
            }

            DatabaseHelperClass helper = new DatabaseHelperClass();
            helper.UpdateKeyValue("episode_chest_status", str);
        }

        /// <summary>
        /// Opens and expands the episode at the given zero-based index, with its bar starting at
        /// level 1. An index past the last episode shows an "all episodes completed" dialog instead
        /// of touching the list.
        /// </summary>
        internal void OpenNewEpisode(int current_episode)
        {
            if (current_episode < _episode_buttons.Count)
            {
                _episode_buttons[current_episode].is_episode_open = true;
                _episode_buttons[current_episode].is_expand = true;
                _episode_buttons[current_episode].y_gap = (20 * 18) + 2;
                _episode_buttons[current_episode].InitializeBar(1, true);
            }
            else
            {
                ScreenManager._instance.ShowAlertDialog("All Episodes Completed", "We are working on new episodes with amazing levels.Please wait for an update.");
            }
        }

        /// <summary>
        /// Builds the three chest reward cards shown by DrawChestReward. Slot 0 is always coins.
        /// Slots 1 and 2 are two different unlocked powers picked at random from this page's
        /// boosters and GamePlay's in-game powers. The value passed in is kept in clicked_reward,
        /// which the collect tap uses to decide which chest to close (0 for the star chest, n for
        /// episode n-1).
        /// </summary>
        public void InitializeChestReward(int reward)
        {
            List<string> temp_list = new List<string>();

            if (is_active_power[0])
            {
                temp_list.Add("Rocket");
            }
            if (is_active_power[1])
            {
                temp_list.Add("Bomb");
            }
            if (is_active_power[2])
            {
                temp_list.Add("Puzzle Cube");
            }

            if (GamePlay.Instance.is_power_active[0])
            {
                temp_list.Add("Hammer");
            }
            if (GamePlay.Instance.is_power_active[1])
            {
                temp_list.Add("Row Cleaner");
            }
            if (GamePlay.Instance.is_power_active[2])
            {
                temp_list.Add("Col Cleaner");
            }
            if (GamePlay.Instance.is_power_active[3])
            {
                temp_list.Add("Crystal");
            }
            if (GamePlay.Instance.is_power_active[4])
            {
                temp_list.Add("Cube Changer");
            }

            clicked_reward = reward;
            isChestRewardShow = true;

            // Fresh tween objects each time, all starting at screen centre, so cards from an
            // earlier chest cannot carry over their positions.
            _chest_reward[0] = new TweenObject();
            _chest_reward[1] = new TweenObject();
            _chest_reward[2] = new TweenObject();

            _chest_reward[0].Location = new Vector2(Device_Width / 2, Device_Height / 2);
            _chest_reward[1].Location = new Vector2(Device_Width / 2, Device_Height / 2);
            _chest_reward[2].Location = new Vector2(Device_Width / 2, Device_Height / 2);

            // Moves the cards one after another over 0.5 s each to x 90, 240 and 390 at y 150, so
            // they deal out left to right.
            Timeline.createSequence()
                .beginSequence()
                    .push(Tween.to(_chest_reward[0], (int)EnumTweenObject.Location, 0.5f).target(90, 150).ease(TweenEquations.easeNone))
                    .push(Tween.to(_chest_reward[1], (int)EnumTweenObject.Location, 0.5f).target(240, 150).ease(TweenEquations.easeNone))
                    .push(Tween.to(_chest_reward[2], (int)EnumTweenObject.Location, 0.5f).target(390, 150).ease(TweenEquations.easeNone))
                .end().start(screenManager.tweenManager);

            //Rocket , Bomb , Puzzle Cube

            int random = RandomExtensions.Next(MainPage.ran, new Range<int>(0, temp_list.Count));
            text_reward[0] = "Coin";
            // The chosen name is removed from the list before the second draw, so slots 1 and 2
            // always show two different powers.
            text_reward[1] = temp_list[random];

            temp_list.RemoveAt(random);

            random = RandomExtensions.Next(MainPage.ran, new Range<int>(0, temp_list.Count));

            text_reward[2] = temp_list[random];

            // Source index 8 picks the "power8" sprite used for the coin card. The other slots use
            // indexes 0–7 from AssignPowerSource.
            _source_string[0] = 8;

            _source_string[1] = AssignPowerSource(text_reward[1]);
            _source_string[2] = AssignPowerSource(text_reward[2]);

            // Only the coin slot has a random amount: five times the value drawn from the 1–4
            // range. Power slots always give one.
            _reward_count[0] = 5 * RandomExtensions.Next(MainPage.ran, new Range<int>(1, 4));
            _reward_count[1] = 1;
            _reward_count[2] = 1;
        }

        /// <summary>
        /// Maps a reward name to the index appended to "power" to pick its sprite in
        /// DrawChestReward. An unknown name falls through to 0, the same sprite as "Hammer".
        /// </summary>
        private int AssignPowerSource(string text_reward)
        {
            switch (text_reward)
            {
                case "Hammer":
                    return 0;
                case "Row Cleaner":
                    return 1;
                case "Col Cleaner":
                    return 2;
                case "Crystal":
                    return 3;
                case "Cube Changer":
                    return 4;
                case "Rocket":
                    return 5;
                case "Bomb":
                    return 6;
                case "Puzzle Cube":
                    return 7;

            }
            return 0;
        }
        /// <summary>
        /// Draws the reward overlay: a full-screen backdrop, then each card with its name 60 px
        /// above, its power icon 15 px below and its count 50 px below the card's position. Cards
        /// are drawn from last to first, so card 0 ends up on top where they overlap.
        /// </summary>
        private void DrawChestReward()
        {
            if (isChestRewardShow)
            {
                spriteBatch.Draw(level_asset, new Rectangle(0, 0, Device_Width, Device_Height), GamePlay._sprites["level_page_15"]._source, Color.White);
                for (int i = _chest_reward.Length - 1; i >= 0; i--)
                {
                    spriteBatch.Draw(level_asset, _chest_reward[i].Location, GamePlay._sprites["level_page_4"]._source, Color.White, 0, GamePlay._sprites["level_page_4"].center, 0.7f, SpriteEffects.None, 0);
                    spriteBatch.DrawString(gameFont, text_reward[i], _chest_reward[i].Location + new Vector2(0, -60), ColorUpdate(79, 47, 43, 255), 0, new Vector2(gameFont.MeasureString(text_reward[i]).X / 2, gameFont.MeasureString(text_reward[i]).Y / 2), 0.45f, SpriteEffects.None, 0f);
                    spriteBatch.Draw(GamePlay.Instance.game_elements, _chest_reward[i].Location + new Vector2(0, 15), GamePlay._sprites["power" + _source_string[i]]._source, Color.White, GamePlay._sprites["power" + _source_string[i]].angle, GamePlay._sprites["power" + _source_string[i]].center, 0.75f, SpriteEffects.None, 0);
                    str = _reward_count[i] + "";
                    // Shifts the count left by 9 px per digit so it stays roughly right-aligned.
                    // For example, "15" starts 12 px right of the card centre and "1" starts 21 px
                    // right.
                    DrawNumberWithPlus(str, "reward_", _chest_reward[i].Location + new Vector2(30 - str.Length * 9, 50), 0.45f, 18);
                }
            }
        }

        /// <summary>
        /// Unlocks all three boosters the first time the player's highest level is 7. It gives one
        /// of each, sets the unlock flags and saves them. It does nothing on any other level, or if
        /// slot 0 is already unlocked, so repeat visits do not hand out more.
        /// </summary>
        private void EnablePowers()
        {
            int enable_power_on = -1;

            if (actualLevel == 7)
            {
                enable_power_on = 0;
            }
            if (enable_power_on != -1 && is_active_power[enable_power_on] == false)
            {
                _power_count[0] = 1;
                _power_count[1] = 1;
                _power_count[2] = 1;

                is_active_power[0] = true;
                is_active_power[1] = true;
                is_active_power[2] = true;

                DatabaseHelperClass helper = new DatabaseHelperClass();
                helper.EnableLevelPagePowers();
            }
        }

        /// <summary>
        /// Loads the star texture used on the play panel, the background image from the platform
        /// asset folder and the level_assets atlas that all level_page sprites are cut from.
        /// </summary>
        public override void LoadContent()
        {
            star[0] = this.LoadAsset<Texture2D>("game_star");

            Load_BackGround("Background_0.jpg");

            //Draw a pixel
            Texture2D txt = new Texture2D(screenManager.GraphicsDevice, 1, 1);
            Color[] data = new Color[1];
            data[0] = Color.White;
            txt.SetData<Color>(data);
            ParticleInit(new TextureRegion2D(star[0]));
            level_asset = this.LoadAsset<Texture2D>("level_assets");
            base.LoadContent();
        }

        /// <summary>
        /// Stacks the episode buttons vertically. Each starts 75 px below the previous one, plus
        /// the expanded height (y_gap) of every earlier episode, and the whole stack is shifted by
        /// the scroll offset CurrentYCord. For example, with episode 0 expanded (y_gap 362),
        /// episode 1 is drawn at y 100 + 75 + 362 + CurrentYCord. GetStarPosition and checkTapping
        /// repeat this exact layout, so the three must change together.
        /// </summary>
        private void DrawButtons()
        {
            float ypos = CurrentYCord;
            int gap = 0;
            for (int i = 0; i < _episode_buttons.Count; i++)
            {
                if (i != 0)
                {
                    gap += _episode_buttons[i - 1].y_gap;
                }
                _episode_buttons[i].Draw(spriteBatch, new Vector2((Device_Width - 18*25) / 2, 100 + i * 75 + ypos + gap));
            }
        }

        /// <summary>
        /// Rebuilds the shared sprite table from scratch. It clears GamePlay._sprites and then
        /// loads the frames of three fixed plist files. Each key is the frame name with ".png"
        /// removed, mapped to its "frame" rectangle string and "rotated" flag.
        /// </summary>
        public void Load_Files_Per_Mode()
        {
            GamePlay._sprites.Clear();
            PList list = new PList();
            PList pobs = new PList();

            string[] default_file = { "_images.xml", "animation.xml", "numbers.xml" };

            for (int i = 0; i < default_file.Length; i++)
            {
                PList plist = new PList();
                plist.Load(default_file[i]);

                pobs = (PList)plist["frames"];
                foreach (var item in pobs)
                {
                    var key = item.Key.Replace(".png", "");
                    var val = (PList)pobs[item.Key];

                    var frame = (string)val["frame"];
                    var rotated = (bool)val["rotated"];

                    if (default_file[i] == "bubble_animation.xml")
                    {
                        GamePlay._sprites.Add(key, new SpriteFrame(frame, rotated, false, true));
                    }
                    else
                    {
                        GamePlay._sprites.Add(key, new SpriteFrame(frame, rotated, false, false));
                    }
                }
            }
        }

        /// <summary>
        /// Adds the frames of one more plist to the shared table without clearing it. This format
        /// stores the rectangle under "textureRect" and the rotation under "textureRotated" instead
        /// of "frame" and "rotated".
        /// </summary>
        public void Load_New_XML(string xml_file)
        {
            PList list = new PList();
            PList pobs = new PList();

            PList plist = new PList();
            plist.Load(xml_file);

            pobs = (PList)plist["frames"];
            foreach (var item in pobs)
            {
                var key = item.Key.Replace(".png", "");
                var val = (PList)pobs[item.Key];

                var frame = (string)val["textureRect"];
                var rotated = (bool)val["textureRotated"];

                GamePlay._sprites.Add(key, new SpriteFrame(frame, rotated, false, false));
            }
        }

        /// <summary>
        /// Same loading as Load_New_XML, but for a fixed list of one plist file.
        /// </summary>
        private void LoadNewPlist()
        {
            PList list = new PList();
            PList pobs = new PList();

            string[] _Current_xml = { "480X320_3.xml" };

            for (int i = 0; i < _Current_xml.Length; i++)
            {
                PList plist = new PList();
                plist.Load(_Current_xml[i]);

                pobs = (PList)plist["frames"];
                foreach (var item in pobs)
                {
                    var key = item.Key.Replace(".png", "");
                    var val = (PList)pobs[item.Key];

                    var frame = (string)val["textureRect"];
                    var rotated = (bool)val["textureRotated"];

                    GamePlay._sprites.Add(key, new SpriteFrame(frame, rotated, false, false));
                }
            }
        }

        /// <summary>
        /// Sets the play-panel layout: the play button's centre y (used for its hit box in
        /// updateLevel) and the top-left of the close button's 80×80 hit box. It also resets the
        /// scroll to the top.
        /// </summary>
        public override void UpdateConfiguration()
        {
            play_button_y = 590;
            _close_button_position = new Point(375, 150);

            CurrentYCord = 0;

            base.UpdateConfiguration();
        }

        /// <summary>
        /// Paints the screen in layer order: background, episode list, header, top buttons,
        /// star-chest bar, particles, flying stars, free-coins button, level panel, booster help,
        /// coin total and, last and on top, the chest reward cards.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            spriteBatch.Draw(_backGround, new Vector2(0, 0), Color.White);

            DrawButtons();

            spriteBatch.Draw(level_asset, new Vector2(Device_Width / 2, 40), GamePlay._sprites["level_page_5"]._source, Color.White, 0, GamePlay._sprites["level_page_5"].center, new Vector2(1f), SpriteEffects.None, 0);
            // The three top-left buttons sit at x 5, 85 and 165, each 60×60, matching the tap
            // rectangles in updateLevel. The second and third pick their sprite from
            // MainPage.settingArray, so they reflect the current settings.
            spriteBatch.Draw(level_asset, new Rectangle(5, 3, 60, 60), GamePlay._sprites["main_4"]._source, Color.White);
            spriteBatch.Draw(level_asset, new Rectangle(85, 3, 60, 60), GamePlay._sprites["main_" + MainPage.settingArray[0]]._source, Color.White);
            spriteBatch.Draw(level_asset, new Rectangle(165, 3, 60, 60), GamePlay._sprites["main_" + (2 + MainPage.settingArray[1])]._source, Color.White);

            spriteBatch.Draw(level_asset, new Vector2(Device_Width / 2, 750), GamePlay._sprites["level_bottom"]._source, Color.White, 0, GamePlay._sprites["level_bottom"].center, new Vector2(1f), SpriteEffects.None, 0);


            // With the chest open, the bar is drawn full width with an open label and a bouncing
            // gift box. Otherwise the fill width is collected_star * 4.4 px with a "n/45" counter.
            // For example, 20 stars give an 88 px fill, and 45 would give 198 px.
            if (isStarChestOpen)
            {
                // The bar background is drawn as two slices of one sprite: the first 144 px at x
                // 95 and the next 205 px at x 249.
                spriteBatch.Draw(level_asset, new Vector2(95, 740), new Rectangle(GamePlay._sprites["star_chest_bar_back"]._source.X, GamePlay._sprites["star_chest_bar_back"]._source.Y, 144, GamePlay._sprites["star_chest_bar_back"]._source.Height), Color.White);
                spriteBatch.Draw(level_asset, new Vector2(249, 740), new Rectangle(GamePlay._sprites["star_chest_bar_back"]._source.X + 144, GamePlay._sprites["star_chest_bar_back"]._source.Y, 205, GamePlay._sprites["star_chest_bar_back"]._source.Height), Color.White);
                spriteBatch.Draw(level_asset, new Vector2(253.5f, 744), new Rectangle(GamePlay._sprites["star_chest_bar"]._source.X, GamePlay._sprites["star_chest_bar"]._source.Y, GamePlay._sprites["star_chest_bar"]._source.Width, GamePlay._sprites["star_chest_bar"]._source.Height), Color.White);
                spriteBatch.Draw(level_asset, new Vector2(325, 746), GamePlay._sprites["open_label"]._source, Color.White);
                spriteBatch.Draw(level_asset, new Vector2(260, 756), GamePlay._sprites["level_page_16"]._source, Color.White, 0, GamePlay._sprites["level_page_16"].center, 1.2f, SpriteEffects.None, 0);

                spriteBatch.Draw(level_asset, new Vector2(455, 757) + gift_box_effect.Location, GamePlay._sprites["gift_box"]._source, Color.White, 0, GamePlay._sprites["gift_box"].center, 0.6f, SpriteEffects.None, 0);

            }
            else
            {
                spriteBatch.Draw(level_asset, new Vector2(95, 740), new Rectangle(GamePlay._sprites["star_chest_bar_back"]._source.X, GamePlay._sprites["star_chest_bar_back"]._source.Y, 144, GamePlay._sprites["star_chest_bar_back"]._source.Height), Color.White);
                spriteBatch.Draw(level_asset, new Vector2(249, 740), new Rectangle(GamePlay._sprites["star_chest_bar_back"]._source.X + 144, GamePlay._sprites["star_chest_bar_back"]._source.Y, 205, GamePlay._sprites["star_chest_bar_back"]._source.Height), Color.White);
                spriteBatch.Draw(level_asset, new Vector2(253.5f, 744), new Rectangle(GamePlay._sprites["star_chest_bar"]._source.X, GamePlay._sprites["star_chest_bar"]._source.Y, (int)(collected_star * 4.4f), GamePlay._sprites["star_chest_bar"]._source.Height), Color.White);
                spriteBatch.DrawString(gameFont, collected_star + "/45", new Vector2(335, 760), Color.White, 0, new Vector2(gameFont.MeasureString(collected_star + "/45").X / 2, gameFont.MeasureString(collected_star + "/45").Y / 2), 0.4f, SpriteEffects.None, 0);

                spriteBatch.Draw(level_asset, new Vector2(260, 756), GamePlay._sprites["level_page_16"]._source, Color.White, 0, GamePlay._sprites["level_page_16"].center, 1.2f, SpriteEffects.None, 0);
                spriteBatch.Draw(level_asset, new Vector2(455, 757), GamePlay._sprites["gift_box"]._source, Color.White, 0, GamePlay._sprites["gift_box"].center, 0.6f, SpriteEffects.None, 0);
            }

            for (int i = 0; i < box_effect.Count; i++)
            {
                box_effect[i].Draw(spriteBatch);
            }

            for (int i = 0; i < _stars.Length; i++)
            {
                _stars[i].Draw(spriteBatch);
            }

            // Shows the free-coins ad animation with a shadowed label only when a video ad is
            // available. Otherwise it shows a locked icon, and updateLevel ignores taps there.
            if (screenManager.Is_Any_Vidoe_Ad_Available())
            {
                _video_ad.Draw(gameTime, spriteBatch, screenManager, new Vector2(42, 760));
                spriteBatch.DrawString(gameFont, "Free", new Vector2(24, 744), Color.Black * 0.5f, 0, new Vector2(0, 0), 0.4f, SpriteEffects.None, 0);
                spriteBatch.DrawString(gameFont, "Coins", new Vector2(19, 766), Color.Black * 0.5f, 0, new Vector2(0, 0), 0.4f, SpriteEffects.None, 0);
                spriteBatch.DrawString(gameFont, "Free", new Vector2(25, 743), Color.White, 0, new Vector2(0, 0), 0.4f, SpriteEffects.None, 0);
                spriteBatch.DrawString(gameFont, "Coins", new Vector2(20, 765), Color.White, 0, new Vector2(0, 0), 0.4f, SpriteEffects.None, 0);
            }
            else
            {
                spriteBatch.Draw(level_asset, new Vector2(46, 753), GamePlay._sprites["lock_free_coins"]._source, Color.White, 0, GamePlay._sprites["lock_free_coins"].center, 1f, SpriteEffects.None, 0);
            }

            if (isPlayScreen)
            {
                Target_Screen_Draw();
            }

            if (can_draw_help)
            {
                DrawHelp();
            }

            // While the coin-reward animation has coins in flight, shows its running count instead
            // of MainPage.TotalCoins, so the number climbs as coins arrive.
            if (screenManager._coin_reward._coins.Count > 0)
            {
                spriteBatch.DrawString(gameFont, screenManager._coin_reward.coinCount + "", new Vector2(320, 17), ColorUpdate(79, 47, 43, 255), 0, new Vector2(0, 0), 0.6f, SpriteEffects.None, 0f);
            }
            else
            {
                spriteBatch.DrawString(gameFont, "" + MainPage.TotalCoins, new Vector2(320, 17), ColorUpdate(79, 47, 43, 255), 0, new Vector2(0, 0), 0.6f, SpriteEffects.None, 0f);
            }

            // Copies three display values from MainPage every frame.
            fb_scale = MainPage.Instance.fb_scale;
            y_gap_fb = MainPage.Instance.y_gap_fb;
            button_text = MainPage.Instance.button_text;

            // Drawn after everything else so the reward cards cover the list, the level panel and
            // the coin counter.
            DrawChestReward();

            base.Draw(gameTime);
        }

        /// <summary>
        /// Draws the booster tutorial shown on level 7: a darkened screen, a panel that follows
        /// _tweenObject, the three booster slots and a two-line message.
        /// </summary>
        private void DrawHelp()
        {
            {
                spriteBatch.Draw(screenManager.blank, new Rectangle(0, 0, Device_Width, Device_Height), Color.Black * 0.8f);
                spriteBatch.Draw(level_asset, new Vector2(Device_Width / 2 - 5, Device_Height / 2 + 38) + _tweenObject.Location, GamePlay._sprites["level_page_10"]._source, Color.White, 0, GamePlay._sprites["level_page_10"].center, new Vector2(0.85f), SpriteEffects.None, 0f);

                Vector2 temp_poss = new Vector2(0, 30);

                // Sprite names and scales for the three booster icons, indexed in the same slot
                // order as _power_count and is_active_power.
                string[] power_list = { "Rotor", "Bomb", "Collect_Color_Blast" };
                float[] blast_scale = { 0.55f, 0.385f, 0.25f };

                for (int i = 0; i < 3; i++)
                {
                    if (is_active_power[i])
                    {
                        // Slot centres are 158 + i * 95 - 15, giving x 143, 238 and 333, and every
                        // slot is shifted down 30 px by temp_poss.
                        spriteBatch.Draw(level_asset, new Vector2(158 + i * 95 - 15, 467) + temp_poss, GamePlay._sprites["level_page_2"]._source, Color.White, 0, GamePlay._sprites["level_page_2"].center, 0.6f, SpriteEffects.None, 0f);
                        spriteBatch.Draw(GamePlay.Instance.game_elements, new Vector2(158 + i * 95 - 15, 467) + temp_poss, GamePlay._sprites[power_list[i]]._source, Color.White, GamePlay._sprites[power_list[i]].angle, GamePlay._sprites[power_list[i]].center, blast_scale[i], SpriteEffects.None, 0);

                        // A selected booster shows the "assets_9" badge. An unselected one shows
                        // its count when above zero, or the "assets_7" badge when the count is
                        // zero.
                        if (selected_power[i])
                        {
                            spriteBatch.Draw(GamePlay.Instance.game_assets, new Vector2(168 + i * 95, 480) + temp_poss, GamePlay._sprites["assets_9"]._source, Color.White, 0, GamePlay._sprites["assets_9"].center, 0.65f, SpriteEffects.None, 0);
                        }
                        else if (_power_count[i] > 0)
                        {
                            str = _power_count[i] + "";
                            DrawNumber(str, "level_", new Vector2(165 + i * 95 - (str.Length - 1) * 8, 480) + temp_poss, 0.425f, 16);
                        }
                        else
                        {
                            spriteBatch.Draw(GamePlay.Instance.game_assets, new Vector2(180 + i * 95 - 15, 490) + temp_poss, GamePlay._sprites["assets_7"]._source, Color.White, 0, GamePlay._sprites["assets_7"].center, 0.65f, SpriteEffects.None, 0);
                        }
                    }
                    else
                    {
                        spriteBatch.Draw(level_asset, new Vector2(158 + i * 95 - 15, 467) + temp_poss, GamePlay._sprites["level_page_14"]._source, Color.White, 0, GamePlay._sprites["level_page_14"].center, 0.6f, SpriteEffects.None, 0f);
                    }
                }

                int width1 = (int)(GamePlay._sprites["game_5"]._source.Width * 0.6f);
                int height1 = (int)(GamePlay._sprites["game_5"]._source.Height * 0.6f);

                spriteBatch.Draw(GamePlay.Instance.dialog, new Rectangle((Device_Width - width1) / 2, 545, width1, height1), GamePlay._sprites["game_5"]._source, Color.White);

                // The message is split on '#' into two lines. Each line is centred using its
                // measured width at 0.45 scale, and lines are spaced 25 px apart.
                string[] help_lines = "You can start the level with#these powerful boosters!".Split('#');

                for (int i = 0; i < help_lines.Length; i++)
                {
                    spriteBatch.DrawString(gameFont, help_lines[i], new Vector2((Device_Width - 0.45f * gameFont.MeasureString(help_lines[i]).X) / 2, 510 + (height1 - help_lines.Length * 20) / 2 + i * 25), ColorUpdate(79, 47, 43, 255), 0, new Vector2(0, 0), 0.45f, SpriteEffects.None, 0f);
                }
            }
        }

        /// <summary>
        /// Starts the flight of stars earned on a level from that level's button into the chest bar
        /// at (260, 756). It blocks touch until Update sees star_complete finish. It also saves the
        /// new collected count right away as (collected_star + starCount) % 45; for example, 43 + 3
        /// saves 1. Zero stars only re-enables touch.
        /// </summary>
        public void InitializeStar(int starCount, int user_selected_level)
        {
            if (starCount == 0)
            {
                can_detect_touch = true;
                return;
            }
            // First clear of the newest level: every earned star flies, and the bar target is
            // MainPage.LevelNumber - 1.
            if (isMaxOpenLevel)
            {
                can_detect_touch = false;
                show_star = true;
                current_star_count = 0;

                DatabaseHelperClass helper = new DatabaseHelperClass();
                helper.UpdatePowerInfo(5, 5, ((collected_star + starCount) % 45) + "", "");

                actualLevel = MainPage.LevelNumber - 1;

                user_selected_level_number = user_selected_level;

                Vector2 pos = GetStarPosition(user_selected_level);

                // The three stars are placed over their slots on the level button. The middle one
                // is 3 px higher, like an arc, and all start at scale 0 so they pop in.
                _stars[0].setPosition(pos + new Vector2(14.5f, LevelPageButton.button_height - 14));
                _stars[1].setPosition(pos + new Vector2(37.5f, LevelPageButton.button_height - 17));
                _stars[2].setPosition(pos + new Vector2(61.5f, LevelPageButton.button_height - 14));

                _stars[0].setScale(0, 0);
                _stars[1].setScale(0, 0);
                _stars[2].setScale(0, 0);

                // Cleared before the timeline starts, because Update treats this flag as the
                // signal that the flight finished.
                star_complete.is_finished = false;

                Vector2 pos1 = new Vector2(260, 756);

                // Each case first pops the stars to 0.74 one after another, then flies them one at
                // a time to the bar while growing them to 1.1. Everything starts after a 0.25 s
                // delay. Any other count leaves the stars hidden and re-enables touch.
                switch (starCount)
                {
                    case 1:
                        Timeline.createSequence()
                            .beginSequence()
                                .push(Tween.to(_stars[0], (int)EnumTweenTexture2D.SCALE, 0.35f).target(0.74f, 0.74f).ease(TweenEquations.easeOutBack))
                                .beginParallel()
                                    .push(Tween.to(_stars[0], 1, 0.5f).target(pos1.X, pos1.Y).ease(TweenEquations.easeInBack))
                                    .push(Tween.to(_stars[0], (int)EnumTweenTexture2D.SCALE, 0.5f).target(1.1f, 1.1f).ease(TweenEquations.easeNone))
                            .end()
                        .end().Delay(0.25f).start(screenManager.tweenManager).setCallback(star_complete);
                        break;
                    case 2:
                        Timeline.createSequence()
                            .beginSequence()
                                .push(Tween.to(_stars[0], (int)EnumTweenTexture2D.SCALE, 0.35f).target(0.74f, 0.74f).ease(TweenEquations.easeOutBack))
                                .push(Tween.to(_stars[1], (int)EnumTweenTexture2D.SCALE, 0.35f).target(0.74f, 0.74f).ease(TweenEquations.easeOutBack))

                                .beginParallel()
                                    .push(Tween.to(_stars[0], 1, 0.5f).target(pos1.X, pos1.Y).ease(TweenEquations.easeInBack))
                                    .push(Tween.to(_stars[0], (int)EnumTweenTexture2D.SCALE, 0.5f).target(1.1f, 1.1f).ease(TweenEquations.easeNone))
                                .end()
                                .beginParallel()
                                    .push(Tween.to(_stars[1], 1, 0.5f).target(pos1.X, pos1.Y).ease(TweenEquations.easeInBack))
                                    .push(Tween.to(_stars[1], (int)EnumTweenTexture2D.SCALE, 0.5f).target(1.1f, 1.1f).ease(TweenEquations.easeNone))
                                .end()
                            .end().Delay(0.25f).start(screenManager.tweenManager).setCallback(star_complete);
                        break;
                    case 3:
                        Timeline.createSequence()
                            .beginSequence()
                                .push(Tween.to(_stars[0], (int)EnumTweenTexture2D.SCALE, 0.5f).target(0.74f, 0.74f).ease(TweenEquations.easeOutBack))
                                .push(Tween.to(_stars[1], (int)EnumTweenTexture2D.SCALE, 0.5f).target(0.74f, 0.74f).ease(TweenEquations.easeOutBack))
                                .push(Tween.to(_stars[2], (int)EnumTweenTexture2D.SCALE, 0.5f).target(0.74f, 0.74f).ease(TweenEquations.easeOutBack))
                                .beginParallel()
                                    .push(Tween.to(_stars[0], 1, 0.5f).target(pos1.X, pos1.Y).ease(TweenEquations.easeInBack))
                                    .push(Tween.to(_stars[0], (int)EnumTweenTexture2D.SCALE, 0.5f).target(1.1f, 1.1f).ease(TweenEquations.easeNone))
                                .end()
                                .beginParallel()
                                    .push(Tween.to(_stars[1], 1, 0.5f).target(pos1.X, pos1.Y).ease(TweenEquations.easeInBack))
                                    .push(Tween.to(_stars[1], (int)EnumTweenTexture2D.SCALE, 0.5f).target(1.1f, 1.1f).ease(TweenEquations.easeNone))
                                .end()
                                .beginParallel()
                                    .push(Tween.to(_stars[2], 1, 0.5f).target(pos1.X, pos1.Y).ease(TweenEquations.easeInBack))
                                    .push(Tween.to(_stars[2], (int)EnumTweenTexture2D.SCALE, 0.5f).target(1.1f, 1.1f).ease(TweenEquations.easeNone))
                                .end()
                            .end().Delay(0.25f).start(screenManager.tweenManager).setCallback(star_complete);
                        break;
                    default:
                        can_detect_touch = true;
                        break;
                }
            }
            else
            {
                user_selected_level_number = user_selected_level;
                can_detect_touch = false;
                show_star = true;
                current_star_count = 0;

                DatabaseHelperClass helper = new DatabaseHelperClass();
                helper.UpdatePowerInfo(5, 5, ((collected_star + starCount) % 45) + "", "");

                actualLevel = MainPage.LevelNumber;

                Vector2 pos = GetStarPosition(user_selected_level);

                _stars[0].setPosition(pos + new Vector2(14.5f, LevelPageButton.button_height - 14));
                _stars[1].setPosition(pos + new Vector2(37.5f, LevelPageButton.button_height - 17));
                _stars[2].setPosition(pos + new Vector2(61.5f, LevelPageButton.button_height - 14));

                _stars[0].setScale(0, 0);
                _stars[1].setScale(0, 0);
                _stars[2].setScale(0, 0);

                star_complete.is_finished = false;

                // temp is the number of stars the level already had before this run, since
                // CurrentLevelStars minus the stars to add. For example, CurrentLevelStars 3 with
                // starCount 2 gives temp 1, so stars 1 and 2 fly and star 0 stays put.
                int temp = CurrentLevelStars - starCount;
                current_star_count = temp;

                Vector2 pos1 = new Vector2(260, 756);

                if (temp == 1)
                {
                    switch (starCount)
                    {
                        case 1:
                            Timeline.createSequence()
                            .beginSequence()
                                .push(Tween.to(_stars[1], (int)EnumTweenTexture2D.SCALE, 0.5f).target(0.74f, 0.74f).ease(TweenEquations.easeOutBack))
                                .beginParallel()
                                    .push(Tween.to(_stars[1], 1, 0.5f).target(pos1.X, pos1.Y).ease(TweenEquations.easeInBack))
                                    .push(Tween.to(_stars[1], (int)EnumTweenTexture2D.SCALE, 0.5f).target(1.1f, 1.1f).ease(TweenEquations.easeNone))
                            .end()
                        .end().Delay(0.25f).start(screenManager.tweenManager).setCallback(star_complete);
                            break;
                        case 2:
                            Timeline.createSequence()
                                            .beginSequence()
                                                .push(Tween.to(_stars[1], (int)EnumTweenTexture2D.SCALE, 0.5f).target(0.74f, 0.74f).ease(TweenEquations.easeOutBack))
                                                .push(Tween.to(_stars[2], (int)EnumTweenTexture2D.SCALE, 0.5f).target(0.74f, 0.74f).ease(TweenEquations.easeOutBack))

                                                .beginParallel()
                                                    .push(Tween.to(_stars[1], 1, 0.5f).target(pos1.X, pos1.Y).ease(TweenEquations.easeInBack))
                                                    .push(Tween.to(_stars[1], (int)EnumTweenTexture2D.SCALE, 0.5f).target(1.1f, 1.1f).ease(TweenEquations.easeNone))
                                                .end()
                                                .beginParallel()
                                                    .push(Tween.to(_stars[2], 1, 0.5f).target(pos1.X, pos1.Y).ease(TweenEquations.easeInBack))
                                                    .push(Tween.to(_stars[2], (int)EnumTweenTexture2D.SCALE, 0.5f).target(1.1f, 1.1f).ease(TweenEquations.easeNone))
                                                .end()
                                            .end().Delay(0.25f).start(screenManager.tweenManager).setCallback(star_complete);

                            break;
                    }

                }
                else if (temp == 2)
                {
                    // With two stars already held, only the third slot (_stars[2]) can be new, so
                    // only that sprite flies.
                    if (starCount == 1)
                    {

                        Timeline.createSequence()
                            .beginSequence()
                                .push(Tween.to(_stars[2], (int)EnumTweenTexture2D.SCALE, 0.5f).target(0.74f, 0.74f).ease(TweenEquations.easeOutBack))
                                .beginParallel()
                                    .push(Tween.to(_stars[2], 1, 0.5f).target(pos1.X, pos1.Y).ease(TweenEquations.easeInBack))
                                    .push(Tween.to(_stars[2], (int)EnumTweenTexture2D.SCALE, 0.5f).target(1.1f, 1.1f).ease(TweenEquations.easeNone))
                                .end()
                            .end().Delay(0.25f).start(screenManager.tweenManager).setCallback(star_complete);


                    }

                }
                else
                {
                    // Zero or three previous stars means there is nothing to fly, so touch comes
                    // back at once.
                    can_detect_touch = true;
                }
            }
        }

        /// <summary>
        /// Finds the screen position of a level's cell inside its expanded episode, using the same
        /// stacking as DrawButtons. Level n belongs to episode n / 20, except at multiples of 20,
        /// which stay in the lower episode (40 goes to index 1, 45 to index 2). The cell is then
        /// found in a 5-wide, 4-high grid with 80 px columns and 84 px rows. For example, level 45
        /// is cell 5, so row 0, column 4: offset (347, 78) from the episode's position.
        /// </summary>
        private Vector2 GetStarPosition(int selected_level)
        {
            float ypos = CurrentYCord;
            int gap = 0;
            Vector2 pos = new Vector2(0, 0);

            int index = selected_level / 20;

            if (selected_level % 20 == 0)
            {
                index--;
            }

            for (int i = 0; i < _episode_buttons.Count; i++)
            {
                if (i != 0)
                {
                    gap += _episode_buttons[i - 1].y_gap;
                }
                if (i == index)
                {
                    // An index past the last episode never matches, so pos stays at (0, 0).
                    pos = new Vector2((Device_Width - 18 * 25) / 2, 100 + i * 75 + ypos + gap);
                    break;
                }
            }

            Vector2 pos1 = new Vector2(0, 0);

            for (int i = 0; i < 4; i++)
            {
                for (int j = 0; j < 5; j++)
                {
                    pos1.X = pos.X + 27 + 80 * j;
                    pos1.Y = pos.Y + 78 + 84 * i;
                    if (index * 20 + (5 * i + j + 1) == selected_level)
                    {
                        return pos1;
                    }
                }
            }
            // Only reached when no cell matches, and returns the last grid cell computed (row 3,
            // column 4).
            return pos1;
        }

        /// <summary>
        /// Makes the play button pulse. Each call moves _scale_button 0.01 toward 0.85 or 0.75,
        /// snaps to the limit and reverses, so a full cycle takes about 20 calls.
        /// </summary>
        public void UpdateButton()
        {
            if (up)
            {
                if (_scale_button + 0.01f < 0.85f)
                {
                    _scale_button += 0.01f;
                }
                else
                {
                    _scale_button = 0.85f;
                    up = false;
                }
            }
            else
            {
                if (_scale_button - 0.01f > 0.75)
                {
                    _scale_button -= 0.01f;
                }
                else
                {
                    _scale_button = 0.75f;
                    up = true;
                }
            }
        }

        /// <summary>
        /// Draws the pre-level panel for calculateLevel. Everything is shifted by
        /// _tweenObject.Location, which drops in from Call_Play_Screen, and Location.X is also
        /// added to the booster icon scales. The panel shows the level number, the best star count
        /// so far, the level's goals from GamePlay and the booster slots.
        /// </summary>
        private void Target_Screen_Draw()
        {
            Vector2 position = new Vector2(0, _tweenObject.Location.Y);
            var scale = _tweenObject.Location.X;
            {
                spriteBatch.Draw(screenManager.blank, new Rectangle(0, 0, Device_Width, Device_Height), Color.Black * 0.8f);

                spriteBatch.Draw(level_asset, new Vector2(Device_Width / 2, Device_Height / 2) + _tweenObject.Location, GamePlay._sprites["level_page_0"]._source, Color.White, 0, GamePlay._sprites["level_page_0"].center, new Vector2(0.8425f, 0.8425f), SpriteEffects.None, 0f);

                str = calculateLevel + "";
                DrawNumber(str, "level_", new Vector2(255, 175) + _tweenObject.Location, 0.55f, 25f);

                // Best stars earned so far on this level, read from MainPage with a zero-based
                // index. Values other than 1–3 draw no star.
                int level_star = MainPage.Instance.adventure_starList_[calculateLevel - 1];

                switch (level_star)
                {
                    case 1:
                        spriteBatch.Draw(star[0], new Vector2(158, 271.5f) + _tweenObject.Location, null, Color.White, MathHelper.ToRadians(-11.5f), new Vector2(star[0].Width / 2, star[0].Height / 2), 0.49f, SpriteEffects.None, 0f);

                        break;
                    case 2:
                        spriteBatch.Draw(star[0], new Vector2(158, 271.5f) + _tweenObject.Location, null, Color.White, MathHelper.ToRadians(-11.5f), new Vector2(star[0].Width / 2, star[0].Height / 2), 0.49f, SpriteEffects.None, 0f);
                        spriteBatch.Draw(star[0], new Vector2(237.25f, 254) + _tweenObject.Location, null, Color.White, MathHelper.ToRadians(0), new Vector2(star[0].Width / 2, star[0].Height / 2), 0.49f, SpriteEffects.None, 0f);

                        break;
                    case 3:
                        spriteBatch.Draw(star[0], new Vector2(158, 271.5f) + _tweenObject.Location, null, Color.White, MathHelper.ToRadians(-11.5f), new Vector2(star[0].Width / 2, star[0].Height / 2), 0.49f, SpriteEffects.None, 0f);
                        spriteBatch.Draw(star[0], new Vector2(237.25f, 254) + _tweenObject.Location, null, Color.White, MathHelper.ToRadians(0), new Vector2(star[0].Width / 2, star[0].Height / 2), 0.49f, SpriteEffects.None, 0f);
                        spriteBatch.Draw(star[0], new Vector2(315.25f, 271.5f) + _tweenObject.Location, null, Color.White, MathHelper.ToRadians(11.5f), new Vector2(star[0].Width / 2, star[0].Height / 2), 0.49f, SpriteEffects.None, 0f);

                        break;
                }

                position = new Vector2(0, _tweenObject.Location.Y + 30);

                // Centres the goals in 75 px columns. For example, three goals on a 480-wide
                // screen start at (480 - 225) / 2 = 127.
                int start_point = (Device_Width - Toy_Blast.GamePlay.Instance._list_of_target.Count * 75) / 2;

                for (int i = 0; i < Toy_Blast.GamePlay.Instance._list_of_target.Count; i++)
                {
                    Toy_Blast.GamePlay.Instance._list_of_target[i].Draw(spriteBatch, new Vector2(start_point + i * 75, 325) + position, 1.1f);
                    str = Toy_Blast.GamePlay.Instance._list_of_target[i]._level_display_count + "";
                    // Each goal count sits under its icon and moves 8 px left per extra digit so
                    // longer numbers stay roughly aligned.
                    DrawNumber(str, "level_", new Vector2(start_point + i * 75, 325 + 23) + (new Vector2(38 - (str.Length - 1) * 8, 15)) + position, 0.375f, 17f);
                }

                string[] power_list = { "Rotor", "Bomb", "Collect_Color_Blast" };
                float[] blast_scale = { 0.55f, 0.385f, 0.25f };

                for (int i = 0; i < 3; i++)
                {
                    if (is_active_power[i])
                    {
                        spriteBatch.Draw(level_asset, new Vector2(158 + i * 95 - 15, 467) + position, GamePlay._sprites["level_page_2"]._source, Color.White, 0, GamePlay._sprites["level_page_2"].center, 0.6f + scale, SpriteEffects.None, 0f);

                        spriteBatch.Draw(GamePlay.Instance.game_elements, new Vector2(158 + i * 95 - 15, 467) + position, GamePlay._sprites[power_list[i]]._source, Color.White, GamePlay._sprites[power_list[i]].angle, GamePlay._sprites[power_list[i]].center, blast_scale[i] + scale, SpriteEffects.None, 0);

                        // Same three states as in DrawHelp (selected, count, none), but the
                        // offsets follow the panel tween instead of a fixed 30 px shift.
                        if (selected_power[i])
                        {
                            spriteBatch.Draw(GamePlay.Instance.game_assets, new Vector2(168 + i * 95, 480) + position, GamePlay._sprites["assets_9"]._source, Color.White, 0, GamePlay._sprites["assets_9"].center, 0.65f, SpriteEffects.None, 0);
                        }
                        else if (_power_count[i] > 0)
                        {
                            {
                                str = _power_count[i] + "";
                                DrawNumber(str, "level_", new Vector2(165 + i * 95 - (str.Length - 1) * 8, 480) + position, 0.425f, 16f);
                            }
                        }
                        else
                        {
                            spriteBatch.Draw(GamePlay.Instance.game_assets, new Vector2(180 + i * 95 - 14, 483) + position, GamePlay._sprites["assets_7"]._source, Color.White, 0, GamePlay._sprites["assets_7"].center, 0.65f, SpriteEffects.None, 0);
                        }
                    }
                    else
                    {
                        spriteBatch.Draw(level_asset, new Vector2(158 + i * 95 - 15, 467) + position, GamePlay._sprites["level_page_14"]._source, Color.White, 0, GamePlay._sprites["level_page_14"].center, 0.6f + scale, SpriteEffects.None, 0f);
                    }
                }
            }
        }

        /// <summary>
        /// Per-frame logic, in this order: pending update prompt, button and particle updates,
        /// scroll spring-back, star flight completion or arrival, gesture input, hit-testing of
        /// stored taps, help trigger and button pulse.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            if (ScreenManager.isNewVersionAvailable)
            {
                // The static flag is cleared before the dialog is built, so the prompt appears
                // only once per signal.
                ScreenManager.isNewVersionAvailable = false;
                NewVersionPopUp();
            }

            float delta = (float)gameTime.ElapsedGameTime.TotalSeconds;

            for (int i = 0; i < _episode_buttons.Count; i++)
            {
                _episode_buttons[i].Update();
            }

            // Update returns true when an effect has finished. The index is stepped back after
            // RemoveAt so the next element, which shifted into this slot, is not skipped.
            for (int i = 0; i < box_effect.Count; i++)
            {
                if (box_effect[i].Update(delta))
                {
                    box_effect.RemoveAt(i);
                    i--;
                }
            }

            // Springs the list back inside its limits at 5 px per frame after a drag overshoot:
            // down toward down_boundary when it is scrolled past the end, and up toward 0 when it
            // is pulled below the top.
            if (CurrentYCord < down_boundary)
            {
                if ((CurrentYCord + 5) < down_boundary)
                {
                    CurrentYCord += 5;
                }
                else
                {
                    CurrentYCord = down_boundary;
                }
            }
            if (CurrentYCord > 0)
            {
                if ((CurrentYCord - 5) > 0)
                {
                    CurrentYCord -= 5;
                }
                else
                {
                    CurrentYCord = 0;
                }
            }

            // All stars have landed: stop their tweens, re-enable touch and record the level's
            // stars.
            if (star_complete.is_finished)
            {
                star_complete.is_finished = false;

                screenManager.tweenManager.killTarget(_stars[0]);
                screenManager.tweenManager.killTarget(_stars[1]);
                screenManager.tweenManager.killTarget(_stars[2]);

                can_detect_touch = true;
                show_star = false;

                // After a first clear, every episode's bar is reset to the position of
                // GamePlay.levelNumber (a multiple of 20 counts as 20) and the star count is
                // stored. On a replay, the stored count is only raised, never lowered.
                if (isMaxOpenLevel)
                {
                    for (int i = 0; i < _episode_buttons.Count; i++)
                    {
                        if (GamePlay.levelNumber % 20 == 0)
                        {
                            _episode_buttons[i].InitializeBar(20, false);
                        }
                        else
                        {
                            _episode_buttons[i].InitializeBar(GamePlay.levelNumber % 20, false);
                        }
                    }
                    MainPage.Instance.adventure_starList_[GamePlay.levelNumber - 1] = GamePlay.levelStar;
                }
                else
                {
                    if (MainPage.Instance.adventure_starList_[GamePlay.levelNumber - 1] < GamePlay.levelStar)
                    {
                        MainPage.Instance.adventure_starList_[GamePlay.levelNumber - 1] = GamePlay.levelStar;
                    }
                }
            }

            else
            {
                // While stars are in flight, a star counts as landed only once it sits exactly at
                // the bar point. It then plays the next numbered sound and increases
                // collected_star, and it is moved off-screen to (-300, -300) so the same star
                // cannot count twice.
                for (int i = 0; i < _stars.Length; i++)
                {
                    if (_stars[i].getPosition() == new Vector2(260, 756))
                    {
                        AudioManager.PlaySound("achieve_star" + _soundNumber);
                        _soundNumber++;
                        collected_star++;
                        box_effect.Add(new MonoParticleEffect("rect", new Vector2(260, 756)));

                        // Every 45 stars, the counter wraps to 0, the star chest opens and the
                        // open state is saved.
                        if (collected_star % 45 == 0)
                        {
                            collected_star = collected_star % 45;
                            isStarChestOpen = true;

                            DatabaseHelperClass helper = new DatabaseHelperClass();
                            helper.UpdatePowerInfo(0, 5, "" + (1), "");
                        }
                        _stars[i].setPosition(new Vector2(-300, -300));
                    }
                }
            }

            rotation++;
            rotation %= 360;
            updateLevel(gameTime);

            checkTapping();

            if (isPlayScreen)
            {
                // On level 7, the booster help opens once, after the panel's drop-in tween has
                // settled at (0, 0). The assigned flag stops it reopening until ReInitialize
                // clears the flag.
                if (MainPage.LevelNumber == 7)
                {
                    if (assigned == false && _tweenObject.Location == new Vector2(0, 0))
                    {
                        can_draw_help = true;
                        assigned = true;
                    }
                }

                UpdateButton();
            }

            _video_ad.UpdatePosition(gameTime);
            base.Update(gameTime);
        }

        private void InitializeIcon()
        {

        }

        /// <summary>
        /// Builds a non-cancelable update prompt. "Update Now" opens the app's store listing, but
        /// only if some activity can handle the store URI. "May be later" restores full-screen
        /// mode.
        /// </summary>
        private void NewVersionPopUp()
        {
            Android.App.AlertDialog.Builder alert = new Android.App.AlertDialog.Builder(Activity1._instance);
            alert.SetTitle("Update Available");
            alert.SetMessage("We recommend you to update the game to the latest version for getting new levels and features.");
            alert.SetPositiveButton("Update Now", (senderAlert, args) =>
            {
                Android.Net.Uri uri = Android.Net.Uri.Parse("market://details?id=" + Activity1._instance.ApplicationContext.PackageName);
                Intent intent = new Intent(Intent.ActionView, uri);
                // Checks that an activity can handle the intent before starting it; without one,
                // the button does nothing.
                IList<ResolveInfo> apps = Activity1._instance.PackageManager.QueryIntentActivities(intent, 0);
                if (apps.Count > 0)
                {
                    Activity1._instance.StartActivity(intent);
                }
            });

            alert.SetCancelable(false);

            alert.SetNegativeButton("May be later", (senderAlert, args) =>
            {
                screenManager.Do_full_screen();
            });

            // Android dialogs must be shown from the UI thread, while this code runs in the game
            // loop.
            screenManager._activiy.RunOnUiThread(() =>
            {
                alert.Show();
            });
        }

        /// <summary>
        /// Reads every pending gesture. Drags scroll the episode list, and taps go to whichever
        /// layer is on top, in priority order: chest reward cards, then the level panel (or its
        /// help), then the main list and its buttons.
        /// </summary>
        public void updateLevel(GameTime gameTime)
        {
            while (TouchPanel.IsGestureAvailable)
            {
                gesture = TouchPanel.ReadGesture();
                switch (gesture.GestureType)
                {
                    case GestureType.DoubleTap:
                        break;
                    case GestureType.FreeDrag:

                        if (isPlayScreen == false)
                        {
                            // Scrolling is allowed 30 px past each end, from down_boundary - 30 to
                            // 30. Update then pulls the list back within 0 and down_boundary.
                            CurrentYCord += gesture.Delta.Y;

                            if (CurrentYCord > 30)
                            {
                                CurrentYCord = 30;
                            }
                            if (CurrentYCord < down_boundary - 30)
                            {
                                CurrentYCord = down_boundary - 30;
                            }
                        }
                        break;

                    case GestureType.Tap:
                        {
                            if (can_detect_touch)
                            {
                                if (isChestRewardShow)
                                {
                                    // Only the collect button area (250×80 at y 635) closes the
                                    // reward. Taps elsewhere leave it open.
                                    if (screenManager.checkPoints(new Rectangle((Device_Width - 250) / 2, 635, 250, 80)))
                                    {
                                        AddPowersToArray();

                                        DatabaseHelperClass helper = new DatabaseHelperClass();

                                        // Saves all power counts right after AddPowersToArray has
                                        // added the rewards.
                                        helper.UpdateAllPower();

                                        // clicked_reward 0 is the star chest: it is closed and its
                                        // saved flag is reset. Any other value n refers to episode
                                        // n - 1, whose chest flag is cleared and saved.
                                        if (clicked_reward == 0)
                                        {
                                            isStarChestOpen = false;
                                            helper.UpdatePowerInfo(0, 5, 0 + "", "");
                                        }
                                        else
                                        {
                                            _episode_buttons[clicked_reward - 1].is_episode_complete = true;
                                            _episode_buttons[clicked_reward - 1].isEpisodeChestOpen = false;
                                            UpdateEpisodeChestStatus();
                                        }

                                        screenManager.RewardCoin(_reward_count[0]);
                                        isChestRewardShow = false;
                                        clicked_reward = -1;
                                    }
                                }
                                else if (isPlayScreen)
                                {
                                    if (can_draw_help)
                                    {
                                        if (screenManager.checkPoints(new Rectangle((Device_Width - 170) / 2, 640, 170, 60)))
                                        {
                                            can_draw_help = false;
                                        }
                                    }
                                    else
                                    {

                                        int width11 = 230;
                                        int height11 = 80;

                                        if (screenManager.checkPoints(new Rectangle((Device_Width - width11) / 2, play_button_y - height11 / 2, width11, height11)))
                                        {
                                            AudioManager.PlaySound("click");
                                            // Starting a level uses up each selected booster. The
                                            // count is lowered and saved per slot before switching
                                            // to GamePlay.
                                            for (int i = 0; i < selected_power.Length; i++)
                                            {
                                                if (selected_power[i])
                                                {
                                                    _power_count[i]--;
                                                    MainPage.UpdateDatabaseInfo(i, _power_count[i], 3, 0);
                                                }
                                            }

                                            isPlayScreen = false;
                                            isTap = false;

                                            camefromLevelPage = true;

                                            GamePlay.Instance.retry_count = 0;
                                            // GamePlay reads the level to play from this static
                                            // value, so it is set before the screen switch.
                                            GamePlay.levelNumber = calculateLevel;

                                            screenManager.setCurrentScreen(GamePlay.Instance, false);

                                        }
                                        else if (screenManager.checkPoints(new Rectangle(_close_button_position.X, _close_button_position.Y, 80, 80)))
                                        {
                                            AudioManager.PlaySound("click");
                                            isTap = false;

                                            isPlayScreen = false;
                                            for (int i = 0; i < selected_power.Length; i++)
                                            {
                                                selected_power[i] = false;
                                            }
                                        }
                                        else
                                        {
                                            width11 = (int)(GamePlay._sprites["level_page_2"]._source.Width * 0.6f);
                                            height11 = (int)(GamePlay._sprites["level_page_2"]._source.Height * 0.6f);

                                            // Booster hit boxes are 60% of the slot sprite, made
                                            // 15 px taller and shifted by the panel's current y
                                            // offset. A slot with boosters left toggles its
                                            // selection. An empty but unlocked slot opens the
                                            // purchase screen with power index 5 + i.
                                            for (int i = 0; i < 3; i++)
                                            {
                                                if (screenManager.checkPoints(new Rectangle(158 + i * 95 - width11 / 2 - 15, 510 - height11 / 2 + (int)_tweenObject.Location.Y - 30, width11, height11 + 15)))
                                                {
                                                    if (_power_count[i] > 0)
                                                    {
                                                        selected_power[i] = !selected_power[i];
                                                    }
                                                    else
                                                    {
                                                        if (is_active_power[i])
                                                        {
                                                            PowerAddScreen.Instance._selected_power = 5 + i;
                                                            screenManager.setCurrentScreen(PowerAddScreen.Instance, true);
                                                        }
                                                    }
                                                    // Stops after the first slot hit so overlapping
                                                    // boxes cannot toggle two boosters with one tap.
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }
                                else if (isTap == false)
                                {
                                    // Each fixed button is tested before the list. A tap that hits
                                    // none of them is stored in tappingPosition and handled later
                                    // in the same frame by checkTapping.
                                    if (screenManager.checkPoints(new Rectangle(410, 5, 60, 60)))
                                    {
                                        screenManager.setCurrentScreen(BuyCoinsScreen.Instance, true);
                                    }
                                    else if (screenManager.checkPoints(new Rectangle(5, 3, 60, 60)))
                                    {
                                        screenManager.ShowExitDialog();
                                    }
                                    else if (screenManager.checkPoints(new Rectangle(85, 3, 60, 60)))
                                    {
                                        MainPage.Instance.UpdteButtons(5);
                                    }
                                    else if (screenManager.checkPoints(new Rectangle(165, 3, 60, 60)))
                                    {
                                        MainPage.Instance.UpdteButtons(6);
                                    }
                                    else if (isStarChestOpen && screenManager.checkPoints(new Rectangle(245, 730, 200, 50)))
                                    {
                                        InitializeChestReward(0);
                                    }
                                    else if (screenManager.checkPoints(new Rectangle(0, 700, 100, 100)) && screenManager.Is_Any_Vidoe_Ad_Available())
                                    {
                                        ScreenManager.free_coins = true;
                                        screenManager.ShowRewardedVideo();
                                    }
                                    else
                                    {
                                        isTap = true;
                                        tappingPosition = gesture.Position;
                                    }


                                }
                            }
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Adds the three reward cards to the player's totals by name. Coins go to
        /// MainPage.TotalCoins, the in-game powers go to MainPage._power_count slots 0–4 and this
        /// page's boosters go to _power_count slots 0–2. The order of names matches
        /// AssignPowerSource.
        /// </summary>
        private void AddPowersToArray()
        {
            for (int i = 0; i < text_reward.Length; i++)
            {
                switch (text_reward[i])
                {
                    case "Coin":
                        MainPage.TotalCoins += _reward_count[i];
                        break;
                    case "Hammer":
                        MainPage._power_count[0] += _reward_count[i];
                        break;
                    case "Row Cleaner":
                        MainPage._power_count[1] += _reward_count[i];
                        break;
                    case "Col Cleaner":
                        MainPage._power_count[2] += _reward_count[i];
                        break;
                    case "Crystal":
                        MainPage._power_count[3] += _reward_count[i];
                        break;
                    case "Cube Changer":
                        MainPage._power_count[4] += _reward_count[i];
                        break;
                    case "Rocket":
                        _power_count[0] += _reward_count[i];
                        break;
                    case "Bomb":
                        _power_count[1] += _reward_count[i];
                        break;
                    case "Puzzle Cube":
                        _power_count[2] += _reward_count[i];
                        break;
                }
            }
        }

        private void ParticleInit(TextureRegion2D textureRegion)
        {
        }

        private void ParticleInit1(TextureRegion2D textureRegion)
        {
        }

        /// <summary>
        /// Scrolls the list so the open episode's header is at the top. Every earlier episode is
        /// collapsed (y_gap 0), so the offset is just 75 px per episode; open_episode 3 gives
        /// CurrentYCord = -225.
        /// </summary>
        private void ReInitializeNew()
        {
            isTap = false;
            float temp_ypos = 0;
            for (int i = 0; i < _episode_buttons.Count; i++)
            {
                if (i == open_episode)
                {
                    break;
                }
                temp_ypos += 75;
            }
            CurrentYCord = -temp_ypos;
        }

        /// <summary>
        /// Reads an image from the platform asset folder into a texture and closes the stream
        /// afterwards.
        /// </summary>
        private void Load_BackGround(string path)
        {
            var stream = Activity1._instance.Assets.Open(path);
            _backGround = Texture2D.FromStream(screenManager.GraphicsDevice, stream);
            stream.Close();
        }

        /// <summary>
        /// Computes how far the list may scroll (a negative y). It is based on 70 px per episode
        /// beyond the first five, minus 40 px and every expanded episode's y_gap. For example, 57
        /// episodes with one expanded (362) give -(52 * 70) - 40 - 362 = -4042.
        /// </summary>
        private void CalculateBoundary()
        {
            down_boundary = -(_episode_buttons.Count - 5) * 70 - 40;

            for (int i = 0; i < _episode_buttons.Count; i++)
            {
                down_boundary -= _episode_buttons[i].y_gap;
            }
        }

        /// <summary>
        /// Maps a stored list tap to an episode button using the same stacking as DrawButtons. Taps
        /// outside the list area (y 80 to 700) are ignored. TouchDetection returns -1 for a miss,
        /// 100, 200 or 300 for the cases that need no level, or a level number from 1 to 20 within
        /// that episode.
        /// </summary>
        public void checkTapping()
        {
            if (isTap && !isPlayScreen)
            {

                if (!screenManager.checkPoints(new Rectangle(0, 80, Device_Width, 620))) { isTap = false; return; }

                float ypos = CurrentYCord;
                int gap = 0;
                for (int i = 0; i < _episode_buttons.Count; i++)
                {
                    if (i != 0)
                    {
                        gap += _episode_buttons[i - 1].y_gap;
                    }
                    int value = _episode_buttons[i].TouchDetection(tappingPosition, new Vector2((Device_Width - 18 * 25) / 2, 100 + i * 75 + ypos + gap), screenManager);

                    if (value != -1)
                    {
                        // The scroll limit is recomputed after any hit so it picks up any change
                        // to the buttons' y_gap.
                        CalculateBoundary();

                        switch (value)
                        {
                            case 100:
                                break;
                            case 200:
                                break;
                            case 300:
                                break;
                            default:

                                // Turns the episode and its level into a global level number:
                                // episode 2, level 5 gives 45. Locked levels above
                                // MainPage.LevelNumber are ignored.
                                calculateLevel = i * 20 + value;

                                if (MainPage.LevelNumber >= calculateLevel)
                                {
                                    AudioManager.PlaySound("click");
                                    Call_Play_Screen(calculateLevel);
                                }
                                break;
                        }

                        isTap = false;
                        break;
                    }
                }
                isTap = false;
            }
        }

        /// <summary>
        /// Prepares GamePlay for the chosen level (goals cleared, screen initialised, layout loaded
        /// from valid_levels at a zero-based index). It then shows the level panel dropping in from
        /// 500 px above with an elastic ease over 1.5 s.
        /// </summary>
        private void Call_Play_Screen(int calculateLevel)
        {
            GamePlay.Instance._list_of_target.Clear();
            GamePlay.Instance.Initialize();
            LevelMatrix.Instance.Level(GamePlay.Instance.valid_levels[calculateLevel - 1]);
            isPlayScreen = true;
            // Any running panel tween is stopped before the position is reset, so an older
            // animation cannot fight the new drop-in.
            screenManager.tweenManager.killTarget(_tweenObject);
            _tweenObject.Location = new Vector2(0, -500);
            Timeline.createSequence()
                    .beginSequence()
                         .push(Tween.to(_tweenObject, 1, 1.5f).target(0).ease(TweenEquations.easeOutElastic))
                    .end().start(screenManager.tweenManager);
        }

        /// <summary>
        /// The back key closes the level panel if it is open; otherwise it returns to MainPage.
        /// </summary>
        public void onBackKey()
        {
            if (isPlayScreen)
            {
                isPlayScreen = false;
            }
            else
            {
                screenManager.setCurrentScreen(MainPage.Instance, false);
            }
        }

        /// <summary>
        /// Drives the level panel and help overlay: Location.Y is the drop offset, and Location.X
        /// is also added to the booster icon scales in Target_Screen_Draw.
        /// </summary>
        private TweenObject _tweenObject;
        public static Texture2D[] star = new Texture2D[1];
        /// <summary>
        /// Direction of the play-button pulse in UpdateButton; true means the scale is growing.
        /// </summary>
        private bool up;
        private float _scale_button;
        private int play_button_y;
        private Point _close_button_position;
        internal static bool camefromLevelPage = false;
        /// <summary>
        /// Highest unlocked level as seen by this page. ReInitialize and InitializeStar set it, and
        /// EnablePowers checks it for level 7.
        /// </summary>
        public static int actualLevel = 0;
        /// <summary>
        /// Vertical scroll offset of the episode list: 0 at the top, and negative values scroll
        /// down toward down_boundary.
        /// </summary>
        public float CurrentYCord;
        private Vector2 tappingPosition;
        private bool isTap;
        private static LevelPage levelPage;

        /// <summary>
        /// Global number of the level last tapped in the list. The panel, star lookup and
        /// GamePlay.levelNumber all read it.
        /// </summary>
        public int calculateLevel;
        private Texture2D _backGround;
        private int tempLevelNumber;

        int bossDelay = 0;

        float rotation;
        public bool isPlayScreen;

        List<MonoParticleEffect> box_effect = new List<MonoParticleEffect>();

        /// <summary>
        /// Index of the episode that ReInitialize expanded, used by ReInitializeNew to scroll to
        /// it.
        /// </summary>
        private int open_episode;
        /// <summary>
        /// Which chest the visible reward belongs to: 0 for the star chest, n for episode n - 1,
        /// and -1 when none is open.
        /// </summary>
        private int clicked_reward;

        private TweenAccesors.TweenObject[] _chest_reward = new TweenAccesors.TweenObject[3];
        private string[] text_reward = new string[3];
        int[] _source_string = new int[3];
        int[] _reward_count = new int[3];

        private string str;

        public List<LevelPageButton> _episode_buttons = new List<LevelPageButton>();
        private TweenAccesors.TweenTexture2D[] _stars = new TweenAccesors.TweenTexture2D[3];
        /// <summary>
        /// Completion object for the star flight timelines; Update polls its is_finished flag.
        /// </summary>
        Toy_Blast.Code_Files.OnComlpete star_complete = new Toy_Blast.Code_Files.OnComlpete();

        /// <summary>
        /// Levels per episode; Initialize sums it into Total_Levels_Currently_Available.
        /// </summary>
        private int[] _level_per_episode = { 20, 20, 20, 20, 20, 20, 20, 20, 20, 20, 20, 20, 20, 20, 20, 20, 20, 20, 20, 20, 20, 20, 20, 20, 20, 20, 20, 20, 20, 20, 20, 20, 20, 20, 20, 20, 20, 20, 20, 20, 20, 20, 20, 20, 20, 20, 20, 20, 20, 20, 20, 20, 20, 20, 20, 20, 20 };

        public TweenAccesors.TweenObject gift_box_effect = new TweenAccesors.TweenObject();

        private int Total_Levels_Currently_Available;

        /// <summary>
        /// Star-chest state shared through static fields. Update opens the chest every 45 stars,
        /// and collecting its reward closes it.
        /// </summary>
        public static bool isStarChestOpen;
        public static bool isToonChestOpen;

        /// <summary>
        /// Stars counted toward the next star chest. It wraps to 0 at 45 and is saved through
        /// UpdatePowerInfo.
        /// </summary>
        public static int collected_star;
        private bool isChestRewardShow;
       
        /// <summary>
        /// When false, all taps are ignored; it is set to false while stars are flying.
        /// </summary>
        private bool can_detect_touch;

        /// <summary>
        /// Suffix of the next star-landing sound, so each star in a flight plays a different clip.
        /// It is reset to 1 in ReInitialize.
        /// </summary>
        private int _soundNumber;
        private Penguin_Rescue.SpineAnimation _video_ad;
        /// <summary>
        /// Set elsewhere before InitializeStar to say whether the finished level was the newest
        /// unlocked one.
        /// </summary>
        internal static bool isMaxOpenLevel;
        private bool show_star;
        private int current_star_count;
        private int user_selected_level_number;

        private bool can_draw_help = false;
        private bool assigned = false;
        private bool requestDialog;
        private string button_text;

        private float fb_scale;
        private float y_gap_fb;

        private Texture2D fb_picture;
        /// <summary>
        /// Lowest (most negative) scroll offset allowed; set by CalculateBoundary.
        /// </summary>
        private float down_boundary;

        private float textIconScale;

        private int episode_number;
        public Texture2D level_asset;
        /// <summary>
        /// Best star count of the finished level, including this run; InitializeStar subtracts the
        /// new stars from it to find which star slots should fly.
        /// </summary>
        public static int CurrentLevelStars;

    }
}
