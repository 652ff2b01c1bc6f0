/*
 * Shows a rating dialog that slides down from above and then takes taps on a rate button and a
 * close button. ReInitialize resets the slide-in tween and disables taps. Update enables taps once
 * the tween reaches the origin. Both buttons leave through swapScreen, and the rate button also
 * requests an in-app review.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;

namespace Shared
{
    class RatePopUp : GameScreen
    {
        private static RatePopUp _instance;
        /// <summary>
        /// One shared instance, created on first access.
        /// </summary>
        public static RatePopUp Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new RatePopUp();
                }
                return _instance;
            }
        }
        TweenAccesors.TweenObject _tween;

        public override void Initialize()
        {
            _tween = new TweenAccesors.TweenObject();

            base.Initialize();
        }



        public RatePopUp()
        {
            myGestureType = GestureType.Tap;
        }
        bool can_touch_detect;
        /// <summary>
        /// Runs on each showing: the dialog starts 500 pixels up, and easeOutBack brings it in.
        /// </summary>
        public override void ReInitialize()
        {
            can_touch_detect = false;

            _tween.Location = new Vector2(0f, -500f);
            _tween.Equation = TweenEngine.TweenEquations.easeOutBack;

            screenManager.UpdateTweenTarget(_tween, 1, 1f, 0);
            base.ReInitialize();
        }
        public override void Update(GameTime gameTime)
        {
            if (can_touch_detect == false)
            {
                // Taps stay disabled until the tween location equals the origin exactly. The tween
                // is then killed so it no longer moves the dialog.
                if (_tween.Location == new Vector2(0, 0f))
                {
                    can_touch_detect = true;
                    screenManager.tweenManager.killTarget(_tween);
                }
            }

            // Gestures are drained every frame even while taps are disabled, so taps during the
            // slide-in are discarded rather than queued.
            while (TouchPanel.IsGestureAvailable)
            {



                gesture = TouchPanel.ReadGesture();
                if (gesture.GestureType == GestureType.Tap)
                {
                    if (can_touch_detect == true)
                    {
                        int width = 300;
                        // The rate button is a 300×90 area centred horizontally at y 515; with a
                        // device width of 480 it would span x 90 to 390. break leaves any
                        // remaining gestures for the next frame.
                        if (this.screenManager.checkPoints(new Rectangle((Device_Width - width) / 2, 515, width, 90)))
                        {
                            screenManager.swapScreen();

                            Shared.Helpers.FeedbackHelper.Default.Review();
                            break;
                        }
                        else if (this.screenManager.checkPoints(new Vector2(415, 315) + _tween.Location, Toy_Blast.GamePlay._sprites["level_page_18"]._source.Width, Toy_Blast.GamePlay._sprites["level_page_18"]._source.Height))
                        {
                            // The close button's hit area follows the tween offset, the same
                            // position where Draw places the level_page_18 sprite.
                            screenManager.swapScreen();
                            break;
                        }
                    }
                }
            }

            base.Update(gameTime);
        }
        public override void Draw(GameTime gameTime)
        {
            this.spriteBatch.Draw(screenManager.blank, new Rectangle(0, 0, Device_Width, Device_Height), Color.Black * 0.8f);

            // The dialog is centred using the game_20 source size and shifted by the tween; offset
            // is 0, so it adds nothing.
            int offset = 0;
            this.spriteBatch.Draw(Toy_Blast.GamePlay.Instance.dialog,
           new Vector2((Device_Width - Toy_Blast.GamePlay._sprites["game_20"]._source.Width) / 2, (Device_Height - Toy_Blast.GamePlay._sprites["game_20"]._source.Height) / 2 - offset) + _tween.Location,
           Toy_Blast.GamePlay._sprites["game_20"]._source,
               Color.White);

            this.spriteBatch.Draw(LevelPage.Instance.level_asset, new Vector2(415, 315) + _tween.Location, Toy_Blast.GamePlay._sprites["level_page_18"]._source, Color.White);

            base.Draw(gameTime);
        }
    }
}
