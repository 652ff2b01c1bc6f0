/*
 * Shows a pop-up dialog over a dimmed screen, with three icon buttons, whose choice takes effect
 * only after two animations have run. ReInitialize tweens the dialog in from 600 pixels above its
 * rest position. A tap records the chosen button and starts a small grow-and-shrink pulse in
 * UpdateScale; when that pulse ends, a second tween moves the dialog toward 850, and Update,
 * seeing Location.Y reach 850, stops the tween and calls updtion. Choice 0 opens LevelPage, 1
 * swaps screens and reinitializes GamePlay, 2 only swaps screens.
 */
#region Using Directives

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using TweenEngine;
using Toy_Blast;
#endregion

namespace Shared
{
    internal sealed class MessageBox : GameScreen
    {
        #region Fields

        const int massageBox_Width = 470;
        const int massageBox_Height = 532;
        int massageBoxBorderLine = 30;
        int Outer_gap,Buttons_InnerGap = 30;
        int numberOfButton;
        int offsetForInnerText = 6;
        float innerTextsScaling = 0.8f;
        /// <summary>
        /// Holds the chosen button from the tap until updtion runs; while it is not -1, further
        /// taps are ignored.
        /// </summary>
        int clickedButton=-1;
        public massageState drawMassageOn=0;
        public Texture2D massageBoxImage;
        bool isPauseScreen=false;
        public static int leftGap = 0;

        #region Declarations

        static MessageBox massageBox;
        #endregion

        /// <summary>
        /// Per-button pulse state: isClick marks a button still growing, and _scale is its current
        /// growth in pixels on each side, from 0 to 4.
        /// </summary>
        public bool[] isClick = new bool[3];
        Texture2D[] Button = new Texture2D[2]; 
        public int[] _scale = new int[3];
        bool canDetectTouch = false;
        public bool isButtonClicked = false;
        TweenAccesors.TweenObject _tweenObject = null;
        int[] button = { (int)Buttons.Exit, (int)Buttons.Yes, (int)Buttons.No };

        #endregion

        #region Initialization

        /// <summary>
        /// Constructor.
        /// </summary>
        MessageBox()
        {
            isBottomAddAvailable = true;
            isTopAddAvailable = false;
            isServerAddAvailable = true;
            myGestureType = GestureType.Tap;

            switch (ScreenManager.language)
            {
                case ScreenManager.Language.English:
                    {
                        massageBoxBorderLine = 30;
                        Buttons_InnerGap = 25;
                        offsetForInnerText = 6;
                        innerTextsScaling = 0.8f;
                        Text_Scaling = 0.75f;
                    }
                    break;
                case ScreenManager.Language.NonEnglish:
                    {
                        massageBoxBorderLine = 30;
                        Buttons_InnerGap = 25;
                        offsetForInnerText = 0;
                        innerTextsScaling = 0.8f;
                        Text_Scaling = 0.6f;
                    }
                    break;
             
            }
            
        }

        public static MessageBox Instance
        {
            get
            {
                if (massageBox == null)
                {
                    massageBox = new MessageBox();
                }

                return massageBox;
            }
        }

        public override void Initialize()
        {
            _tweenObject = new TweenAccesors.TweenObject();
            numberOfButton = 3;

            base.Initialize();

        }

        public override void ReInitialize()
        {
            // Clears any pulse left over from the last time the dialog was open, so every button
            // starts at normal size.
            for (int i = 0; i < isClick.Length; i++)
            {
                isClick[i] = false;
                _scale[i] = 0;
            }
            isButtonClicked = false;
            leftGap = Device_Width;

            clickedButton = -1;
            // Starts the entry animation from an offset of (0, -600); Draw adds Location to every
            // dialog part, so the panel and buttons slide in together.
            _tweenObject.Equation = TweenEquations.easeOutBack;
            _tweenObject.Location = new Vector2(0, -600);
            screenManager.UpdateTweenTarget(_tweenObject, 1, 1.0f, 0);
            base.ReInitialize();
        }

        public override void LoadContent()
        {
            base.LoadContent();

        }
        #endregion

        public override void SetAdRectangle()
        {
            // Places the ad area as an 80-pixel strip across the top of the screen.
            screenManager.adProviderRectangle = Rectangle(0, 0, Device_Width, 80);
            base.SetAdRectangle();
        }

        #region Draw

        public override void Draw(GameTime gameTime)
        {
            // A 70% black overlay dims whatever screen was drawn before this one.
            spriteBatch.Draw(screenManager.blank, Rectangle(0, 0, Device_Width, Device_Height), Color.Black * 0.7f);
            

            spriteBatch.Draw(GamePlay.Instance.dialog, new Vector2(Device_Width/2,Device_Height/2) + _tweenObject.Location, GamePlay._sprites["game_7"]._source, Color.White, 0f, GamePlay._sprites["game_7"].center, 1f, SpriteEffects.None, 0f);

            for (int k = 0; k < 3; k++)
            {

                // Each icon grows by _scale on every side, e.g. button 1 at scale 4 is drawn as a
                // 118 by 118 rectangle at x 181 instead of 110 by 110 at x 185.
                spriteBatch.Draw(GamePlay.Instance.game_assets, Rectangle(55 + k * 130 - _scale[k], 360 + (int)_tweenObject.Location.Y - _scale[k], 110 + 2 * _scale[k], 110 + 2 * _scale[k]), GamePlay._sprites["assets_" + (31+k)]._source, Color.White);
            }

            spriteBatch.Draw(GamePlay.Instance.dialog, Vector2((Device_Width - GamePlay._sprites["game_6"]._source.Width) / 2, 230) + _tweenObject.Location, GamePlay._sprites["game_6"]._source, Color.White);

            base.Draw(gameTime);

        }

        #endregion
        #region Update
        public override void Update(GameTime gameTime)
        {
            // The exit tween from UpdateScale uses 850 as its last argument; once Location.Y
            // equals it, the dialog is off its rest position, so the choice is applied and
            // cleared.
            if (_tweenObject.Location.Y == 850)
            {
                screenManager.tweenManager.killTarget(_tweenObject);
                updtion(clickedButton);
                clickedButton = -1;
            }

            UpdateScale(0);
            while (TouchPanel.IsGestureAvailable)
            {
                gesture = TouchPanel.ReadGesture();
                switch (gesture.GestureType)
                {
                    case GestureType.Tap:
                        {
                            if (screenManager.isClickOnAdd())
                            {
                                break;
                            }
                            else if (isButtonClicked == false && clickedButton == -1)
                            {
                                for (int k = 0; k < 3; k++)
                                {
                                    // Hit areas match the unscaled icons: 110 pixels square at x
                                    // 55, 185 and 315, moving down with the dialog's tween offset.
                                    if (screenManager.checkPoints(Rectangle(55 + k * 130, 360 + (int)_tweenObject.Location.Y, 110, 110)))
                                    {
                                        AudioManager.PlaySound("click");
                                        isButtonClicked = true; isClick[k] = true;
                                        clickedButton = k;
                                        break;
                                    }
                                }
                            }
                        }
                        break;
                }
            }

            base.Update(gameTime);

        }

        /// <summary>
        /// Called every frame while a click is pending. The chosen button grows 0, 1, 2, 3, 4, at
        /// which point isClick is cleared, then shrinks 3, 2, 1, 0; on reaching 0, screenNumber 0
        /// starts the exit tween, so that happens on the eighth call after the tap.
        /// </summary>
        public void UpdateScale(int screenNumber = 0)
        {
            if (isButtonClicked == true)
            {
                for (int i = 0; i < isClick.Length; i++)
                {
                    if (isClick[i] == true)
                    {
                        if (_scale[i] + 1 < 4)
                        {
                            _scale[i]++;
                        }
                        else
                        {
                            _scale[i] = 4;
                            isClick[i] = false;
                        }
                    }
                    else
                    {
                        if (_scale[i] - 1 > 0)
                        {
                            _scale[i]--;

                        }
                        else
                        {
                            _scale[i] = 0;
                            if (screenNumber == 0)
                            {
                                if (i == clickedButton)
                                {
                                    isButtonClicked = false;
                                    screenManager.tweenManager.killTarget(_tweenObject);
                                    _tweenObject.Equation = TweenEquations.easeInOutElastic;
                                    _tweenObject.Location = new Vector2(0, 0);
                                    screenManager.UpdateTweenTarget(_tweenObject, 1, 1.0f, 850);
                                }
                            }
                        }
                    }
                }
                    

            }
        }
        #endregion

        /// <summary>
        /// Acts on the chosen button index; -1 or any other value does nothing.
        /// </summary>
        public void updtion(int updationValue)
        {
            switch (updationValue)
            {
                case 0:
                    {
                        screenManager.setCurrentScreen(LevelPage.Instance);
                    }
                    break;
                case 1:
                    {
                        screenManager.swapScreen();
                        GamePlay.Instance.ReInitialize();
                    }
                    break;
                case 2:
                    screenManager.swapScreen();
                    break;
              
            }
        }
       
    }
}
