/*
 * Sets up a full-screen portrait window and the frame timing, and registers the screen manager as
 * a game component. Once content has loaded, it opens the splash screen as the first screen.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;

namespace Shared
{
    public class Start : Game
    {
        private GraphicsDeviceManager graphicsDeviceManager;
        private SpriteBatch spriteBatch;
        private ScreenManager myScreenManager;
        public static Texture2D _backKey;

        public Start()
        {
            graphicsDeviceManager = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";
            graphicsDeviceManager.SupportedOrientations = DisplayOrientation.Portrait;
            TouchPanel.EnableMouseGestures = true;

            TouchPanel.EnableMouseTouchPoint = true;
            // 333333 ticks is about 33.3 ms per update, or roughly 30 updates per second.
            TargetElapsedTime = TimeSpan.FromTicks(333333);
            graphicsDeviceManager.IsFullScreen = true;
            InactiveSleepTime = TimeSpan.FromSeconds(1);

       
            myScreenManager = new ScreenManager(this);
            Components.Add(myScreenManager);
            this.IsMouseVisible = true;
        }

        protected override void Initialize()
        {
            base.Initialize();
        }

        protected override void LoadContent()
        {
            base.LoadContent();
            spriteBatch = new SpriteBatch(GraphicsDevice);


            AudioManager.LoadSounds(Content);
            AudioManager.LoadMusic(Content);
            // Done last, after the audio above is loaded; the first access to Instance also
            // creates the splash screen.
            myScreenManager.setCurrentScreen(SplashScreen.Instance, false, false);
        }
    }
}
