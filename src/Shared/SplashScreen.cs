/*
 * Shows the splash image with a loading bar while a background thread loads gameplay assets, then
 * hands control to the level page. LoadContent loads audio, textures and level XML on the calling
 * thread, then starts the loader thread and returns without waiting for it. Draw fills the bar
 * from the static progressvalue, and Update switches screens once that value reaches 100.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using TweenEngine;
using Toy_Blast;

namespace Shared
{
    sealed class SplashScreen : GameScreen
    {
        /// <summary>
        /// Loading percentage. It is public and static so code outside this class can advance it;
        /// Draw and Update read it, and Update resets it to 0 after switching screens.
        /// </summary>
        public static int progressvalue = 0;

        private Texture2D Logo, bar_back, bar, loading;

        private static SplashScreen splashScreen;
        public static bool isSplash = false;

        private SplashScreen() : base()
        { }

        /// <summary>
        /// Creates the single instance on first access; the constructor is private, so this
        /// property is the only way to get one.
        /// </summary>
        public static SplashScreen Instance
        {
            get
            {
                if (splashScreen == null)
                {
                    splashScreen = new SplashScreen();
                }
                return splashScreen;
            }
        }

        public override void Initialize()
        {
            base.Initialize();
        }

        public override void LoadContent()
        {

            AudioManager.LoadSounds(screenManager.screenManagerContent);
            AudioManager.LoadMusic(screenManager.screenManagerContent);

            Logo = LoadAsset<Texture2D>("Splash");
            bar_back = LoadAsset<Texture2D>("home_bar1");
            bar = LoadAsset<Texture2D>("home_bar2");

            LevelPage.Instance.Load_Files_Per_Mode();
            LevelPage.Instance.Load_New_XML("level_assets.xml");
            LevelPage.Instance.Load_New_XML("num.xml");
            LevelPage.Instance.Load_New_XML("particle.xml");
            LevelPage.Instance.Load_New_XML("game_assets.xml");
            LevelPage.Instance.Load_New_XML("dialog.xml");
            LoadAssetOnBackgroundThread();
           

            base.LoadContent();
        }
        void LoadAssetOnBackgroundThread()
        {
            // The thread is started and never joined. screenManager is assigned first so it is
            // already set when LoadAssetOnThread is called.
            new System.Threading.Thread(delegate ()
            {
                Toy_Blast.GamePlay.Instance.screenManager = this.screenManager;
                Toy_Blast.GamePlay.Instance.LoadAssetOnThread();
            }).Start();
        }
        public override void Draw(GameTime gameTime)
        {
            spriteBatch.Draw(Logo, Rectangle(0, 0, Device_Width, Device_Height), Color.White);
            spriteBatch.Draw(bar_back, Vector2(Device_Width / 2, 750), null, Color.White * 1, 0, Vector2(bar_back.Width / 2, bar_back.Height / 2), 0.5f, SpriteEffects.None, 0f);
            // Crops the bar by width: 100 gives 537 source pixels, and 50 gives (int)268.5 = 268.
            // At scale 0.5 the bar is half that wide on screen.
            spriteBatch.Draw(bar, Vector2(Device_Width / 2, 746.5f), new Rectangle(0, 0, (int)(progressvalue * 5.37f), bar.Height), Color.White * 1, 0, Vector2(bar.Width / 2, bar.Height / 2), 0.5f, SpriteEffects.None, 0f);

            base.Draw(gameTime);
        }

        public override void Update(GameTime gameTime)
        {
            if (progressvalue >= 100)
            {

                AudioManager.PlayMusic("bg", true);
                screenManager.setCurrentScreen(LevelPage.Instance, false, false);

                // configure feedback helper
                global::Shared.Helpers.FeedbackHelper.Default.Initialise(screenManager, false);
                // Resetting to 0 stops this branch from running again on later frames unless
                // progress reaches 100 again.
                progressvalue = 0;
            }
            base.Update(gameTime);
        }



    }
}
