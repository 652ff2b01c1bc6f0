/*
 * Serves as the base class for game screens. It holds button and ad settings, reaches through to
 * the screen manager for the sprite batch, fonts, device size and shared input state, and gives
 * subclasses empty lifecycle hooks to override. Its Draw shows a server banner ad when one is
 * present. Its number helpers build each digit's sprite name from a prefix and draw the digits one
 * after another through the screen manager's shared number sprite. Its small helpers fill a static
 * Rectangle, Vector2 or Color and return it.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using System.Collections.Generic;

namespace Shared
{
    public abstract class GameScreen
    {
      
        public int ButtonNumber
        {
            get { return buttonNumber; }
            set { buttonNumber = value; }
        }

        public bool IsButtonClicked
        {
            get { return isButtonClicked; }
            set { isButtonClicked = value; }
        }

        public int Button_Width
        {
            get { return ButtonWidth; }
            set { ButtonWidth = value; }
        }

        public bool isMouse_Pressed
        {
            get { return isMousePressed; }
            set { isMousePressed = value; }
        }

        public int Button_Height
        {
            get { return ButtonHeight; }
            set { ButtonHeight = value; }
        }

        public float Text_Scaling
        {
            get { return TextScaling; }
            set { TextScaling = value; }
        }

        public List<string> wordsList
        {
            get { return WordsString; }
            set { WordsString = value; }
        }

        /// <summary>
        /// Read by Draw to decide whether the server banner is shown.
        /// </summary>
        public bool isServerAddAvailable
        {
            get { return isServerAdd; }
            set { isServerAdd = value; }
        }

        private int ButtonWidth = 200, ButtonHeight = 70;
        private float TextScaling = 1.0f;
        private List<string> WordsString = new List<string>();
        private int buttonNumber = -1;

        /// <summary>
        /// These statics are shared by every screen and are overwritten on each call to the helpers
        /// at the end of the class.
        /// </summary>
        static Microsoft.Xna.Framework.Rectangle rect = new Microsoft.Xna.Framework.Rectangle(0, 0, 0, 0);
        static Microsoft.Xna.Framework.Vector2 vect = new Microsoft.Xna.Framework.Vector2(0, 0);        

        static Microsoft.Xna.Framework.Color _color = Microsoft.Xna.Framework.Color.White;

        private static SpriteFont font;

        private bool isMicrosoftAd, isServerAdd, isGoogleAd;

        /// <summary>
        /// Anyone can read the two ad flags, but only subclasses can change them.
        /// </summary>
        public bool isTopAddAvailable
        {
            get { return isMicrosoftAd; }
            protected set { isMicrosoftAd = value; }
        }

        public bool isBottomAddAvailable
        {
            get { return isGoogleAd; }
            protected set { isGoogleAd = value; }
        }

        private bool isMousePressed;

        public SpriteBatch spriteBatch
        {
            get { return screenManager.spriteBatch; }
        }

        public ScreenManager screenManager
        {
            get { return myScreenManager; }
            set { myScreenManager = value; }
        }
        
        public static SpriteFont gameFont
        {
            get { return ScreenManager.GameFont; }
        }

        public static SpriteFont ArialFont
        {
            get { return ScreenManager.ArialFont; }
        }
        bool isButtonClicked;
        ScreenManager myScreenManager;

        private GestureType gestureType;

        public GestureType myGestureType
        {
            get { return gestureType; }
            // Setting the gesture type also changes TouchPanel.EnabledGestures, which applies to
            // the whole game and not just to this screen.
            set
            {
                gestureType = value;
                TouchPanel.EnabledGestures = value;
            }
        }
        /// <summary>
        /// The gesture and mouse state live in statics on ScreenManager, so every screen sees the
        /// same values.
        /// </summary>
        public GestureSample gesture
        {
            get { return ScreenManager.gesture1; }
            protected set { ScreenManager.gesture1 = value; }
        }

        public MouseState MouseState
        {
            get { return ScreenManager.mouseState1; }
            protected set { ScreenManager.mouseState1 = value; }
        }

        /// <summary>
        /// Scratch fields for the number helpers, reused on every call.
        /// </summary>
        int counter;
        string sub_string;

        public int Device_Width
        {
            get { return screenManager.device_width; }
        }

        public int Device_Height
        {
            get { return screenManager.device_height; }
        }

        public virtual void Initialize()
        {

        }

        public virtual void ReInitialize()
        {

        }
        public virtual void LoadContent()
        {
        }

        public virtual void Draw(GameTime gameTime)
        {
            if (isServerAddAvailable)
            {
                // The banner is drawn only when it has a non-empty click URL, into the rectangle
                // the screen manager holds for ads.
                if (screenManager._bannerAd.CLickURL != null && screenManager._bannerAd.CLickURL != "")
                {
                    spriteBatch.Draw(screenManager._bannerAd.Adimage, screenManager.adProviderRectangle, screenManager._bannerAd.Ad_source, Microsoft.Xna.Framework.Color.White);
                }
            }
        }

        /// <summary>
        /// Each character of myScore is added to the prefix to name a sprite, so "num_" with "305"
        /// draws "num_3", "num_0" and "num_5" at x offsets 0, 15 and 30 with the default gap. An
        /// empty string draws nothing.
        /// </summary>
        public void DrawNumber(string myScore, string image_name, Vector2 position, float scale=1f, float gap=15f)
        {

            // The screen manager's single number sprite is changed on every call, so the scale and
            // image of the last call stay on it afterwards.
            screenManager._number_show.setScale(scale, scale);
           
            counter = 0;

            while (counter < myScore.Length)
            {
                sub_string = image_name + myScore.Substring(counter, 1);

                screenManager._number_show.SetImagename(sub_string);


                spriteBatch.Draw(screenManager._number_show._image,
                                position + Vector2(counter* gap, 0),
                                screenManager._number_show.getSource(),
                                Microsoft.Xna.Framework.Color.White,
                                screenManager._number_show.getAngle(),
                                screenManager._number_show.getCenter(),
                                screenManager._number_show.getScale(),
                                SpriteEffects.None,
                                0);
                
                counter++;

            }
        }

        /// <summary>
        /// Draws the prefix's "plus" sprite at the given position and then the digits one gap to
        /// the right of it. An empty string draws only the plus.
        /// </summary>
        public void DrawNumberWithPlus(string myScore, string image_name, Vector2 position, float scale = 1f, float gap = 15f)
        {

            screenManager._number_show.setScale(scale, scale);

            screenManager._number_show.SetImagename(image_name + "plus");
            spriteBatch.Draw(screenManager._number_show._image,
                             position + Vector2(0,0),
                             screenManager._number_show.getSource(),
                             Microsoft.Xna.Framework.Color.White,
                             screenManager._number_show.getAngle(),
                             screenManager._number_show.getCenter(),
                             screenManager._number_show.getScale(),
                             SpriteEffects.None,
                             0);

            counter = 0;

            while (counter < myScore.Length)
            {
                sub_string = image_name + myScore.Substring(counter, 1);

                screenManager._number_show.SetImagename(sub_string);


                // The digits are moved on by one gap to leave room for the plus, so "+12" puts the
                // plus at 0, the 1 at 15 and the 2 at 30.
                spriteBatch.Draw(screenManager._number_show._image,
                                position + Vector2((counter+1) * gap, 0),
                                screenManager._number_show.getSource(),
                                Microsoft.Xna.Framework.Color.White,
                                screenManager._number_show.getAngle(),
                                screenManager._number_show.getCenter(),
                                screenManager._number_show.getScale(),
                                SpriteEffects.None,
                                0);

                counter++;

            }
        }

        public virtual void SetAdRectangle()
        {

        }

        public virtual void Update(GameTime gameTime)
        {

        }

        public virtual void UpdateConfiguration()
        {
        }

        public virtual void UnloadContent()
        {

        }

        /// <summary>
        /// Loads through the content manager of this screen's own screen manager.
        /// </summary>
        public T LoadAsset<T>(string assetsName)
        {
            return screenManager.screenManagerContent.Load<T>(assetsName);
        }

        /// <summary>
        /// The parameter hides the property, so this overload loads through whichever screen
        /// manager is passed in.
        /// </summary>
        public T LoadAsset<T>(string assetsName, ScreenManager screenManager)
        {
            return screenManager.screenManagerContent.Load<T>(assetsName);
        }

        /// <summary>
        /// Fills the shared static and returns it; Rectangle is a struct, so the caller gets a copy
        /// that later calls do not change.
        /// </summary>
        public Microsoft.Xna.Framework.Rectangle Rectangle(int x, int y, int width, int height)
        {
            rect.X = x;
            rect.Y = y;
            rect.Width = width;
            rect.Height = height;

            return rect;
        }

        /// <summary>
        /// Works the same way as Rectangle: the shared Vector2 is filled and copied out, so keeping
        /// the result is fine.
        /// </summary>
        public Vector2 Vector2(float x, float y)
        {
            vect.X = x;
            vect.Y = y;
            return vect;
        }

        /// <summary>
        /// Alpha defaults to fully opaque. The shared Color is filled and returned as a struct
        /// copy.
        /// </summary>
        public Microsoft.Xna.Framework.Color ColorUpdate(byte R, byte G, byte B, byte A = 255)
        {
            _color.R = R;
            _color.G = G;
            _color.B = B;
            _color.A = A;

            return _color;
        }
    }
}
