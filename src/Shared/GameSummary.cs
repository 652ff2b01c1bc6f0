/*
 * Shows the end-of-level dialog over a dimmed screen: a completed layout with the level number,
 * score, goal row and animated stars, or a failed layout with the level number and goal row. One
 * shared instance is reused, and ReInitialize prepares each showing by loading results from
 * GamePlay and the level database, setting the tween X to -500 and starting a tween. Update
 * accepts taps only once the tweened X equals 0. A tap picks a button, UpdateScale plays its press
 * and starts a second tween, and the chosen navigation runs when the tweened X equals 600. Every
 * drawn element adds the tween offset, so the dialog moves as one piece.
 */
namespace Shared
{
    using DBHelper;
    using Shared.Helpers;
    using Toy_Blast;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.Input.Touch;
    using System;
    using TweenAccesors;
    using TweenEngine;
    internal sealed class GameSummary : GameScreen
    {
        public Texture2D gameSummaryImage;
        /// <summary>
        /// Base Y for the score row, chosen by language in the constructor; English gives 140 and
        /// non-English gives 147.
        /// </summary>
        private int Initial_YGap;
        /// <summary>
        /// Latches after the first accepted button tap, so only one button can act per showing;
        /// ReInitialize clears it.
        /// </summary>
        private bool IsHomeNextClicked;
        private Color color = Color.Black;
        private static GameSummary gameSummary;
        private Vector2 diff = new Vector2(0f, 0f);
        public AudioEffect _coin_sound = new AudioEffect("coin", 3);
        public static int starNumber;
        public static bool isLevelComplete;
        /// <summary>
        /// Stays false until the dialog's tweened X reaches 0, so taps made while the dialog is
        /// moving are ignored.
        /// </summary>
        private bool canDetectTouch;
        public Texture2D effect;
        /// <summary>
        /// Holds the dialog's horizontal offset, which every draw call and every button hit
        /// rectangle adds.
        /// </summary>
        private TweenAccesors.TweenObject _tweenObject;
        private StarEffect[] _stars = new StarEffect[3];
        /// <summary>
        /// Per-button press counters driven by UpdateScale, indexed by button number: 0 is home, 1
        /// is retry on the failed screen and 2 is next on the completed screen.
        /// </summary>
        private int[] _scale = new int[3];
        private bool[] isClick = new bool[3];
        private int y_extra_gap_orientation;
        private int x_extra_gap_orientation;
        private int starCount;
        private int currentScore;
        private int best_score;
        private bool isStartCoins;
        private int coinCount;
        public static int coin_given;
        /// <summary>
        /// Set on the first update after the dialog settles; it makes the stars call Start exactly
        /// once and call Movement on every later update.
        /// </summary>
        private bool start;
		
		private GameSummary()
		{
			myGestureType = GestureType.Tap;

            switch (ScreenManager.language)
            {
                case ScreenManager.Language.English:
                    Initial_YGap= 140;
                    break;

                case ScreenManager.Language.NonEnglish:
                    Initial_YGap = 147;
                    break;
            }
		}

		/// <summary>
		/// Lazily creates the single instance on first access and returns that same object on every
		/// later call.
		/// </summary>
		public static GameSummary Instance{
			get{
				if(gameSummary==null)
				{
					gameSummary=new GameSummary();	
				} 
				return gameSummary;
			}
		}

        public override void Initialize()
        {
            this._tweenObject = new TweenAccesors.TweenObject();
            // The three star slots must match the largest possible GamePlay.starCount, because
            // ReInitialize, Draw and Update index _stars from 0 up to starCount.
            this._stars[0] = new StarEffect(Vector2(131f, 289f), -13f, 1, Vector2(0.625f, 0.625f), 1);
            this._stars[1] = new StarEffect(Vector2(232f, 265f), 0f, 15, Vector2(0.625f, 0.625f), 2);
            this._stars[2] = new StarEffect(Vector2(332f, 289f), 13f, 29, Vector2(0.625f, 0.625f), 3);
            base.Initialize();
        }

        public override void ReInitialize()
        {
            IsHomeNextClicked = false;
            // UpdateConfiguration resets the tween to X = 0, so the entry position has to be set
            // after this call; otherwise it would be overwritten.
            this.UpdateConfiguration();
            this.best_score = 0;
            this.isStartCoins = false;
            if (isLevelComplete)
            {
                screenManager.ShowInterstitialAd(GamePlay.levelNumber);
                AudioManager.PlaySound("success");
                DatabaseHelperClass database = new DatabaseHelperClass();
                // Returns null when the level has no stored record, and best_score then stays at
                // the 0 set above.
                tblStar _tbl = database.ReadLevelInfo(GamePlay.levelNumber);
                this.starCount = GamePlay.starCount;
                this.currentScore = GamePlay.levelScore;
                if (_tbl != null)
                {
                    this.best_score = Convert.ToInt32(_tbl.Score);
                }
                // Holds the coin total from before this level's reward; for example, 120 total
                // coins with coin_given 20 gives 100.
                this.coinCount = MainPage.TotalCoins - coin_given;
                // GamePlay.starCount must not exceed 3, the length of _stars. On a failed level
                // starCount keeps its previous value, but only the completed path reads it.
                for (int i = 0; i < this.starCount; i++)
                {
                    this._stars[i].Reset();
                }
            }
            this.start = false;
            // Clears every button's press state, so the next showing never starts with a
            // half-finished press.
            for (int k = 0; k < this.isClick.Length; k++)
            {
                this.isClick[k] = false;
                this._scale[k] = 0;
            }
            base.IsButtonClicked = false;
            base.ButtonNumber = -1;
            GameSummary.starNumber = 1;
            this.canDetectTouch = false;
            // Stops any tween still running from the previous showing before the entry tween
            // replaces it.
            screenManager.tweenManager.killTarget(this._tweenObject);
            this._tweenObject.Equation = TweenEquations.easeOutElastic;
            this._tweenObject.Location = Vector2(-500f, 0f);
            screenManager.UpdateTween(this._tweenObject, 0, 1f, 500f);
            base.ReInitialize();
        }

        public override void LoadContent()
        {
            base.LoadContent();
        }
		
        /// <summary>
        /// For a pressed button the counter climbs by 1 per update to 4 and then clears isClick.
        /// After that it falls back to 0. From a fresh tap the values run 1, 2, 3, 4, 3, 2, 1, 0,
        /// which is eight updates. Buttons that were not pressed sit at 0 and only take the reset
        /// branch.
        /// </summary>
        public void UpdateScale()
        {
            if (base.IsButtonClicked)
            {
                for (int i = 0; i < this.isClick.Length; i++)
                {
                    if (this.isClick[i])
                    {
                        if ((this._scale[i] + 1) < 4)
                        {
                            this._scale[i]++;
                        }
                        else
                        {
                            this._scale[i] = 4;
                            this.isClick[i] = false;
                        }
                    }
                    else if ((this._scale[i] - 1) > 0)
                    {
                        this._scale[i]--;
                    }
                    else
                    {
                        this._scale[i] = 0;
                        // The exit tween starts only when the pressed button's counter returns to
                        // 0. Other indices also reach this branch every update, so without this
                        // check any idle button would trigger it.
                        if (i == base.ButtonNumber)
                        {
                            base.IsButtonClicked = false;
                            screenManager.tweenManager.killTarget(this._tweenObject);
                            this._tweenObject.Equation = TweenEquations.easeInOutElastic;
                            this._tweenObject.Location = Vector2(0f, 0f);
                            screenManager.UpdateTween(this._tweenObject, 0, 1f, 600f);
                        }
                    }
                }
            }
        }

        public override void Draw(GameTime gameTime)
        {
            // Covers the whole screen with black at 90% opacity so the level behind stays faintly
            // visible under the dialog.
            spriteBatch.Draw(this.screenManager.blank, this.Rectangle(0, 0, Device_Width, Device_Height), Color.Black * 0.9f);
            if (GameSummary.isLevelComplete)
            {
                this.DrawCompleteAlertScreen();
            }
            else
            {
                this.DrawFailedAlertScreen();
            }
            base.Draw(gameTime);
        }

        public override void SetAdRectangle()
        {
            screenManager.adProviderRectangle = base.Rectangle(0, 720, 480, 80);
            base.SetAdRectangle();
        }

        public override void UpdateConfiguration()
        {
            base.isTopAddAvailable = false;
            base.isBottomAddAvailable = true;
            base.isServerAddAvailable = true;
            this.y_extra_gap_orientation = 10;
            this.x_extra_gap_orientation = 0;
            // Places the ad area off-screen to the left and centres it vertically; with a viewport
            // 800 high, Y is (800 - 600) / 2 = 100.
            screenManager.adProviderRectangle = base.Rectangle(-300, (screenManager.GraphicsDevice.Viewport.Height - 600) / 2, 160, 600);
            screenManager.tweenManager.killTarget(this._tweenObject);
            this._tweenObject.Location = Vector2(0f, 0f);
            base.UpdateConfiguration();
        }
		
        private void DrawFailedAlertScreen()
        {
            this.spriteBatch.Draw(GamePlay.Instance.dialog, Vector2(_tweenObject.Location.X + (Device_Width / 2), Device_Height / 2), GamePlay._sprites["game_30"]._source, Color.White, 0f, GamePlay._sprites["game_30"].center, 1f, SpriteEffects.None, 0f);
            string text = string.Concat(GamePlay.levelNumber);
            // The level number goes through DrawNumber with the "level_" prefix instead of the
            // font, and it moves with the tween.
            this.DrawNumber(text, "level_", this.Vector2(255f, 183f) + this._tweenObject.Location, 0.575f, 22f);
            Vector2 _Location = _tweenObject.Location;
            // This centres a row of 75-unit slots, one per level goal. Integer division applies
            // before the conversion to float. For example, width 480 with 3 goals gives (480 - 225) / 2 = 127.
            float start_point = (Device_Width - GamePlay.Instance._list_of_target.Count * 75) / 2;
            for (int i = 0; i < GamePlay.Instance._list_of_target.Count; i++)
            {
                GamePlay.Instance._list_of_target[i].Draw(this.spriteBatch, this.Vector2(start_point + i * 75, 445f) + _Location, 1.1f);
                // Each goal slot gets one of two badges, 62 units right of the slot, depending on
                // whether Level_display_count is still above 0.
                if (GamePlay.Instance._list_of_target[i].Level_display_count > 0)
                {
                    this.spriteBatch.Draw(GamePlay.Instance.game_assets, base.Vector2(start_point + i * 75, 473f) + base.Vector2(62f, 0f) + _Location, GamePlay._sprites["game_8"]._source, Color.White, 0f, GamePlay._sprites["game_8"].center, 0.75f, SpriteEffects.None, 0f);
                }
                else
                {
                    this.spriteBatch.Draw(GamePlay.Instance.game_assets, base.Vector2(start_point + i * 75, 473f) + base.Vector2(62f, 0f) + _Location, GamePlay._sprites["game_9"]._source, Color.White, 0f, GamePlay._sprites["game_9"].center, 0.75f, SpriteEffects.None, 0f);
                }
            }
        }

        private void DrawCompleteAlertScreen()
        {

            int _extra_y_gap = y_extra_gap_orientation;
            int _extra_x_gap = x_extra_gap_orientation;
            this.spriteBatch.Draw(GamePlay.Instance.dialog, Vector2(_tweenObject.Location.X + (Device_Width / 2), Device_Height / 2), GamePlay._sprites["asset_23"]._source, Color.White, 0f, GamePlay._sprites["asset_23"].center, 0.9013f, SpriteEffects.None, 0f);
            
            string text = string.Concat(GamePlay.levelNumber);
            this.DrawNumber(text, "level_", this.Vector2(250f, 178f) + this._tweenObject.Location, 0.575f, 22f);
            // Score text Y is Initial_YGap + 220 + 10, so 370 for English and 377 otherwise. It
            // moves only with the tween's X, and the value is drawn 110 units to its right.
            spriteBatch.DrawString(gameFont, "Score :", Vector2(this._tweenObject.Location.X + 140f + _extra_x_gap, Initial_YGap + 220 + _extra_y_gap), this.ColorUpdate(78, 29, 15, 255), 0f, this.Vector2(0f, 0f), 0.65f, SpriteEffects.None, 0f);
            spriteBatch.DrawString(gameFont, string.Concat(GamePlay.levelScore), Vector2(this._tweenObject.Location.X + 140f + _extra_x_gap + 110, Initial_YGap + 220 + _extra_y_gap), this.ColorUpdate(202, 42, 57, 255), 0f, this.Vector2(0f, 0f), 0.65f, SpriteEffects.None, 0f);

            Vector2 _Location = _tweenObject.Location;
            // Uses the same centring as the failed screen, but the goal row sits 10 units higher,
            // at 435 instead of 445.
            float start_point = (Device_Width - GamePlay.Instance._list_of_target.Count * 75) / 2;
            for (int i = 0; i < GamePlay.Instance._list_of_target.Count; i++)
            {
                GamePlay.Instance._list_of_target[i].Draw(this.spriteBatch, this.Vector2(start_point + i * 75, 435f) + _Location, 1.1f);
                if (GamePlay.Instance._list_of_target[i].Level_display_count > 0)
                {
                    this.spriteBatch.Draw(GamePlay.Instance.game_assets, base.Vector2(start_point + i * 75, 463f) + base.Vector2(62f, 0f) + _Location, GamePlay._sprites["game_8"]._source, Color.White, 0f, GamePlay._sprites["game_8"].center, 0.75f, SpriteEffects.None, 0f);
                }
                else
                {
                    this.spriteBatch.Draw(GamePlay.Instance.game_assets, base.Vector2(start_point + i * 75, 463f) + base.Vector2(62f, 0f) + _Location, GamePlay._sprites["game_9"]._source, Color.White, 0f, GamePlay._sprites["game_9"].center, 0.75f, SpriteEffects.None, 0f);
                }
            }
            for (int i = 0; i < this.starCount; i++)
            {
                this._stars[i].Draw(this.spriteBatch, _tweenObject.Location);
            }
        }

        public override void Update(GameTime gameTime)
        {
            if (isLevelComplete)
            {
                // Exact equality with 0 means the stars and touch start only once the tween has
                // landed precisely at rest.
                if (_tweenObject.Location.X == 0f)
                {
                    this.canDetectTouch = true;
                    if (!start)
                    {
                        for (int i = 0; i < starCount; i++)
                        {
                            _stars[i].Start();
                        }
                        start = true;
                    }
                    else
                    {
                        for (int i1 = 0; i1 < starCount; i1++)
                        {
                            _stars[i1].Movement();
                        }
                    }
                }
            }
            else if (_tweenObject.Location.X == 0f)
            {
                this.canDetectTouch = true;
            }
            this.UpdateScale();
            // All three cases reset ButtonNumber to -1, so while X stays at 600 the action runs
            // only once.
            if (this._tweenObject.Location.X == 600f)
            {
                switch (ButtonNumber)
                {
                    case 0:
                        base.ButtonNumber = -1;
                        IsHomeNextClicked = true;
                        screenManager.setCurrentScreen(LevelPage.Instance, false, false);
                        break;

                    case 1:
                        {
                            ButtonNumber = -1;
                            IsHomeNextClicked = true;
                            // Retry sets the reward-video flag, swaps screens and then
                            // reinitializes GamePlay so the same level restarts.
                            ScreenManager.can_load_reward_video = true;
                            screenManager.swapScreen();
                            GamePlay.Instance.ReInitialize();
                            break;
                        }
                    case 2:
                        IsHomeNextClicked = true;
                        base.ButtonNumber = -1;
                        screenManager.swapScreen();
                        screenManager.setCurrentScreen(LevelPage.Instance, false, false);
                        // LevelPage receives the coins given and the level just finished, so it
                        // can play its star update there.
                        LevelPage.Instance.InitializeStar(coin_given, GamePlay.levelNumber);
                        // The feedback prompt appears only while settings slot 2 is 0 and on every
                        // twentieth level; for example, level 40 shows it and level 41 does not.
                        if (MainPage.settingArray[2] == 0 && (GamePlay.levelNumber % 20) == 0)
                            FeedbackHelper.Default.Initialise(screenManager, true);
                        break;
                }
            }
            // Every queued gesture is read, but only taps count, and only after the dialog has
            // settled.
            while (TouchPanel.IsGestureAvailable)
            {
                this.gesture = TouchPanel.ReadGesture();

                if (gesture.GestureType == GestureType.Tap && this.canDetectTouch)
                {
                    // A tap that lands on the ad area ends the loop, so gestures queued after it
                    // stay queued for the next update.
                    if (screenManager.isClickOnAdd())
                        break;
                    if (Shared.GameSummary.isLevelComplete)
                    {
                        // The next button is a 270 by 90 area centred horizontally at Y 540 and
                        // shifted by the tween X; it selects button 2.
                        if (IsHomeNextClicked == false && screenManager.checkPoints(Rectangle(((Device_Width - 270) / 2) + (int)this._tweenObject.Location.X, 540, 270, 90)))
                        {
                            AudioManager.PlaySound("click");
                            base.ButtonNumber = 2;
                            this.isClick[2] = true;
                            base.IsButtonClicked = true;
                            IsHomeNextClicked = true;
                        }
                        else if ((Shared.GameSummary.isLevelComplete && screenManager.checkPoints(Rectangle(375 + (int)this._tweenObject.Location.X, 155, 65, 70))) && !IsHomeNextClicked)
                        {
                            AudioManager.PlaySound("click");
                            base.ButtonNumber = 0;
                            this.isClick[0] = true;
                            base.IsButtonClicked = true;
                            IsHomeNextClicked = true;
                        }
                    }
                    else
                    {
                        // On the failed screen the home area is 5 units taller than on the
                        // completed screen, and the retry area below it is 270 by 100 at Y 535.
                        if (!IsHomeNextClicked && (!Shared.GameSummary.isLevelComplete && screenManager.checkPoints(Rectangle(375 + (int)this._tweenObject.Location.X, 155, 65, 75))))
                        {
                            AudioManager.PlaySound("click");
                            base.ButtonNumber = 0;
                            this.isClick[0] = true;
                            base.IsButtonClicked = true;
                            IsHomeNextClicked = true;

                        } else if (!Shared.GameSummary.isLevelComplete && screenManager.checkPoints(Rectangle(((Device_Width - 270) / 2) + (int)this._tweenObject.Location.X, 535, 270, 100)) && !IsHomeNextClicked)
                        {
                            AudioManager.PlaySound("click");
                            base.ButtonNumber = 1;
                            this.isClick[1] = true;
                            base.IsButtonClicked = true;
                            IsHomeNextClicked = true;
                        }
                    }
                }
            }
            base.Update(gameTime);
        }
    }
}
