/*
 * A modal dialog, created lazily as a singleton, that slides in from above and waits for a tap on
 * one of two regions. The top-right region sets GamePlay.Instance.canGoFurther and closes the
 * dialog. The lower region trades 100 coins for 5 moves, saves both through DBHelper, re-enables
 * play and closes the dialog. ReInitialize must run before Update or Draw, because it creates the
 * tween both rely on.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using Shared;
using TweenAccesors;
using TweenEngine;

namespace Toy_Blast
{
    class BuyScreen : GameScreen
    {
        static BuyScreen _instance;
        TweenObject _tween;

        /// <summary>
        /// Creates the screen on first access; later calls return that same instance.
        /// </summary>
        public static BuyScreen Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new BuyScreen();
                return _instance;
            }
        }

        public BuyScreen()
        {
            myGestureType = GestureType.Tap;
        }

        public override void Initialize()
        {
            // Text for the non-English language is scaled to 0.5 instead of 0.7.
            switch (ScreenManager.language)
            {
                case ScreenManager.Language.English:
                    Text_Scaling = 0.7f;
                    break;
                case ScreenManager.Language.NonEnglish:
                    Text_Scaling = 0.5f;
                    break;
            }
            base.Initialize();
        }
        public override void ReInitialize()
        {
            _tween = new TweenObject();
            // Starts 300 pixels above its resting place and eases to zero over one second with an
            // overshoot.
            _tween.Location = Vector2(0, -300);
            _tween.Equation = TweenEquations.easeOutBack;
            Tween.to(_tween, 1, 1).target(0).ease(_tween.Equation).start(screenManager.tweenManager);
            base.ReInitialize();
        }
        public override void LoadContent()
        {
            base.LoadContent();
        }

        public override void Update(GameTime gameTime)
        {
            while (TouchPanel.IsGestureAvailable)
            {
                gesture = TouchPanel.ReadGesture();
                if(gesture.GestureType==GestureType.Tap)
                {
                    // Taps are ignored until the slide-in has ended exactly at Y zero.
                    if (_tween.Location.Y == 0)
                    {
                        if(screenManager.checkPoints(Rectangle(410, 180, 70, 70)))
                        {
                            GamePlay.Instance.canGoFurther = true;
                            screenManager.swapScreen();
                            // Leaves the gesture loop, so gestures queued after closing stay for
                            // the next screen.
                            break;
                        }
                        else if (screenManager.checkPoints(Rectangle(80, 500, 320, 100)))
                        {
                            // Sets the move count to 5 rather than adding 5 to it.
                            GamePlay.moves = 5;
                            MainPage.TotalCoins -= 100;
                            UpdateDatabaseInfo(GamePlay.moves, MainPage.TotalCoins);
                            GamePlay.is_user_rewarded = true;
                            GamePlay.Instance.canDetectTouch = true;
                            GamePlay.Instance.panda_game.Initialize();
                            screenManager.swapScreen();
                        }
                    }
                }
            }
            base.Update(gameTime);
        }
        /// <summary>
        /// Writes the new values to the database; any exception is swallowed, so a failed write
        /// leaves only the in-memory values changed.
        /// </summary>
        private void UpdateDatabaseInfo(int power, int updatedValue)
        {
            try
            {
                DBHelper.DatabaseHelperClass databaseHelperClass = new DBHelper.DatabaseHelperClass();
                databaseHelperClass.UpdatePowerInfo(power,2, updatedValue.ToString(), MainPage.TotalCoins.ToString());
            }
            catch { }
        }

        public override void Draw(GameTime gameTime)
        {
            // Darkens the whole screen at 70% opacity before the dialog is drawn over it.
            spriteBatch.Draw(screenManager.blank, Rectangle(0, 0, Device_Width, Device_Height), Color.Black * 0.7f);
            spriteBatch.Draw(GamePlay.Instance.dialog, Vector2(Device_Width/2,Device_Height/2)+_tween.Location, GamePlay._sprites["asset_28"]._source, Color.White, 0, GamePlay._sprites["asset_28"].center, 1, 0, 0);
            spriteBatch.Draw(GamePlay.Instance.game_assets, Vector2(10, 10), GamePlay._sprites["assets_2"]._source, Color.White);
            // Draws the coin count twice: first a faded brown copy one pixel left and one pixel
            // down as a shadow, then the light text on top.
            spriteBatch.DrawString(gameFont, MainPage.TotalCoins.ToString(), Vector2(84, 25), Color.Brown * 0.5f, 0.0f, Vector2(0, 0), 0.75f, SpriteEffects.None, 0);
            spriteBatch.DrawString(gameFont, MainPage.TotalCoins.ToString(), Vector2(85, 24), ColorUpdate(255, 247, 214, 255), 0.0f, Vector2(0, 0), 0.75f, SpriteEffects.None, 0);
            base.Draw(gameTime);
        }
    }
}
