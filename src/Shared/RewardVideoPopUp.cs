/*
 * Shows a popup offering a rewarded video. A dialog slides in from above, with an animated
 * 16-frame button cycling in its middle and a close button beside it. A tap on the animated button
 * asks the screen manager to show a rewarded video on the activity's UI thread. A tap on the close
 * button tells GamePlay the user closed without a reward. ReInitialize resets the frame and the
 * tween for each showing.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;

namespace Shared
{
    class RewardVideoPopUp : GameScreen
    {
        private static RewardVideoPopUp _instance;
        public static RewardVideoPopUp Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new RewardVideoPopUp();
                }
                return _instance;
            }
        }

        public RewardVideoPopUp()
        {
            // Ad flags for this screen: top and bottom ads are allowed, the server ad is not.
            this.isBottomAddAvailable = true;
            this.isTopAddAvailable = true;
            this.isServerAddAvailable = false;
            myGestureType = GestureType.Tap;
        }
        TweenAccesors.TweenObject _tween;

        public override void Initialize()
        {
            _tween = new TweenAccesors.TweenObject();

            base.Initialize();
        }

        int video_frame;

        public override void ReInitialize()
        {
            // Frames are numbered from 1, matching the sprite keys videonex1 to videonex16.
            video_frame = 1;

            _tween.Location = new Vector2(0f, -500f);
            _tween.Equation = TweenEngine.TweenEquations.easeOutBack;

            screenManager.UpdateTweenTarget(_tween, 1, 1f, 0);
            base.ReInitialize();
        }
        public override void Draw(GameTime gameTime)
        {
            this.spriteBatch.Draw(screenManager.blank, new Rectangle(0, 0, Device_Width, Device_Height), Color.Black * 0.7f);

            this.spriteBatch.Draw(Toy_Blast.GamePlay.Instance.dialog,
           new Vector2(Device_Width / 2, Device_Height / 2) + _tween.Location,
           Toy_Blast.GamePlay._sprites["game_34"]._source,
               Color.White,
               0f,
               Toy_Blast.GamePlay._sprites["game_34"].center,
               1f,
               SpriteEffects.None,
              0f
               );

            // The video button is drawn at 0.7 scale around the sprite's centre and follows only
            // the vertical tween offset.
            spriteBatch.Draw(Toy_Blast.GamePlay.Instance.game_22, new Vector2(Device_Width / 2, 530 + _tween.Location.Y), Toy_Blast.GamePlay._sprites["videonex" + video_frame]._source, Color.White,
                Toy_Blast.GamePlay._sprites["videonex" + video_frame].angle,
                          Toy_Blast.GamePlay._sprites["videonex" + video_frame].center, 0.7f, SpriteEffects.None, 0f);

            this.spriteBatch.Draw(LevelPage.Instance.level_asset, new Vector2(370, 310 + _tween.Location.Y), Toy_Blast.GamePlay._sprites["level_page_18"]._source, Color.White);

            base.Draw(gameTime);
        }
        int delay;
        public override void Update(GameTime gameTime)
        {

            #region UpdateHelp

            // The frame advances on every third Update call, with delay counting 0, 1, 2 and then
            // resetting. One loop through the 16 frames therefore takes 48 calls, and after frame
            // 16 it wraps to 1.
            if (delay < 2)
            {
                delay++;
            }
            else
            {
                delay = 0;
                if (video_frame < 16)
                {
                    video_frame++;
                }
                else
                {
                    video_frame = 1;
                }
            }

            // Taps are acted on at once, without waiting for the slide-in to finish.
            while (TouchPanel.IsGestureAvailable)
            {
                gesture = TouchPanel.ReadGesture();
                if (gesture.GestureType == GestureType.Tap)
                {
                    // The hit area is the current frame's size scaled by 0.7 to match the drawn
                    // scale, centred horizontally with its top at y 480.
                    int width = (int)((Toy_Blast.GamePlay._sprites["videonex" + video_frame]._source.Width) * 0.7f);
                    int height = (int)((Toy_Blast.GamePlay._sprites["videonex" + video_frame]._source.Height) * 0.7f);

                    if (this.screenManager.checkPoints(new Rectangle((Device_Width - width) / 2, 480, width, height)))
                    {

                        
                        // RunOnUiThread queues the screen manager's rewarded-video call onto the
                        // activity's UI thread instead of running it on the game thread.
                        screenManager._activiy.RunOnUiThread(screenManager.ShowRewardedVideo);
                        break;

                    }
                    else if (this.screenManager.checkPoints(new Rectangle(370, 310, Toy_Blast.GamePlay._sprites["level_page_18"]._source.Width, Toy_Blast.GamePlay._sprites["level_page_18"]._source.Height)))
                    {
                        // Closing is handed to GamePlay, which is told no reward was earned.
                        Toy_Blast.GamePlay.Instance.UserClosedVideoWithoutReward();
                        break;
                    }
                }
            }



            #endregion

            base.Update(gameTime);
        }
    }
}
