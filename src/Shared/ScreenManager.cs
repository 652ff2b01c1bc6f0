/*
 * Runs the game's screens, rendering, input routing, tweens and Android ad and dialog plumbing as
 * one XNA game component. Screens register through setCurrentScreen, which loads and initializes a
 * screen the first time it appears, then makes it the one that is updated and drawn, optionally
 * keeping the previous screen drawn beneath it as a faded overlay until swapScreen restores it.
 * Update and Draw forward each frame only to those static current-screen fields, through a camera
 * that maps a fixed 480x800 or 800x480 virtual resolution onto the real window. A one-second
 * System.Timers.Timer drives banner refreshes and one-shot interstitial and rewarded-video loads
 * through the AdManager. The video callbacks Reward_User and CloseVideo use the free_coins flag to
 * decide whether a finished video grants coins, a free power or extra moves.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;
using System.Xml.Linq;
using Android.Util;
using System.Timers;

using Android.Views;
using Android.App;

using Android.OS;
using TweenEngine;
using TweenAccesors;
using Toy_Blast;

namespace Shared
{
	/// <summary>
	/// Derives from DrawableGameComponent, so XNA calls Initialize, LoadContent, Update and Draw on
	/// it; most screen state is static and shared by every instance.
	/// </summary>
	public class ScreenManager : DrawableGameComponent
	{
		/// <summary>
		/// Holds every screen that has been through setCurrentScreen. Draw and Update look up the
		/// current screens here by IndexOf, so a screen must be set before the first frame, or
		/// IndexOf returns -1 and indexing throws.
		/// </summary>
		public static List<GameScreen> gameScreens = new List<GameScreen>();

        #region Variables
        public enum Language { English, NonEnglish };
        public enum Orientation { Portrait, Landscape }
        public static Language language;
        public Orientation screen_orientation;
        /// <summary>
        /// Virtual width and height used by the camera, the Spine projection and centered tweens,
        /// not the physical screen size.
        /// </summary>
        public int device_width;
        public int device_height;
        public ContentManager screenManagerContent;
        public SpriteBatch spriteBatch;
        public static SpriteFont GameFont;
        public static SpriteFont ArialFont;
        
        private static List<string> workingList = new List<string>();
        public static GestureSample gesture1;
        public Texture2D blank;
		public static Texture2D massageBox;
       
		public static MouseState mouseState1;
        public TweenManager tweenManager;

        //current screen management
        public static GameScreen updateableGameScreen;
        /// <summary>
        /// The screen drawn on top each frame; it is always the same object as updateableGameScreen
        /// after setCurrentScreen or swapScreen.
        /// </summary>
        public static GameScreen drawableGameScreen;
        /// <summary>
        /// When not null, this screen is drawn under drawableGameScreen but receives no updates,
        /// and swapScreen returns control to it.
        /// </summary>
        public static GameScreen fadedGameScreen;
        public static GameScreen AddPageGameScreen;
		/// <summary>
		/// Covers the real back-buffer viewport in pixels, not the virtual resolution, because fade
		/// draws without the camera matrix.
		/// </summary>
		private Rectangle fadedRect;

		public static XDocument languageManagerDocument, launguageDocument;
		private string currentCulture;
		public static string Game_Name;

		private float Button_BorderPercentage;
		private float TextScaling_Limit;
		/// <summary>
		/// Single shared instance reused by the static Rectangle helper.
		/// </summary>
		private static Rectangle rect = new Rectangle(0, 0, 0, 0);

                //Adds 
                public Rectangle adProviderRectangle;
                public static bool isBrowserLaunch;
                bool isMicrosoftAddAvailable;
                public static bool isScreenChange;
                public static int GameVersion;
                public static bool isNewVersionAvailable;
                public static float _backgoundScale;

        public static bool is_successful_connected = false;

        private System.Timers.Timer t;

        public enum AdPriority {Google,Unity };
        public AdPriority adPriority;

        public bool isWindowsPhone;

        int bannerAdCount = 0;
        public AdRequest _bannerAd;

        public Coin _coin_reward;

        public Matrix skeleton_projection;

        /// <summary>
        /// Set by the first ScreenManager constructed; later instances leave it unchanged.
        /// </summary>
        public static ScreenManager _instance;
        public bool requestInterstitial;
        public MyCamera.Camera2D _camera;
        public static bool can_load_reward_video;
        public Spine.SkeletonRenderer skeletonRenderer;
        private int currentLevel;
        private int MaxLevelFromLocalDevice;
        private int MaxLevelNumberFromServer;

        #endregion
        #region Constructor

        /// <summary>
        /// Number of one-second timer ticks between banner ad requests.
        /// </summary>
        public int banner_ad_refresh_count;
        /// <summary>
        /// Creates the coin reward overlay, records the first instance, and requests a banner ad
        /// straight away rather than waiting for the timer's first refresh.
        /// </summary>
        public ScreenManager(Game game)
            : base(game)
		{
            _coin_reward = new Coin();
           
           
            if (_instance == null)
            {
                _instance = this;
            }
            isNewVersionAvailable = false;
            Game_Name = "Puppy Crush";
            banner_ad_refresh_count=600;
            GameVersion = 2;
            // Captures the Android activity, which the dialogs, full-screen flags and ad setup all
            // need, so Activity1 must exist before this component is built.
            _activiy = Activity1._instance;
            MainPage.GetCScoreList();

            _bannerAd = new AdRequest(this,"");
            _bannerAd.RequestAd();

            
        }

		//stuff for XNA Components to be called after device graphics load
		public override void Initialize()
		{
            // free_coins is static, so it is cleared here so that a video reward from before a
            // restart is not treated as a coin reward.
            free_coins = false;
            // Makes the first timer tick load an interstitial.
            requestInterstitial = true;

			// The screen list is static, so clearing it forces every screen to be loaded and
			// initialized again by setCurrentScreen.
			ScreenManager.gameScreens.Clear();
                        bannerAdCount = 0;
            // Guarded so that a repeated Initialize does not add a second timer; UnloadContent
            // nulls it so it can be rebuilt.
            if (t == null)
            {
                t = new System.Timers.Timer();
                t.Interval = 1000; // In milliseconds
                t.Elapsed += new ElapsedEventHandler(t_Elapsed);
                t.Start();
            }
            isWindowsPhone = true;

            // The AdManager is created only once and kept across Initialize calls.
            if (_ads == null)
            {
                _ads = new AdManager();
                _ads.CreateAd(_activiy);
            }
            
			base.Initialize();
		}

        #endregion

        /// <summary>
        /// Runs once per second on a thread-pool thread, not the game thread. The banner counter
        /// climbs from 0 to banner_ad_refresh_count and resets on the next tick, so with 600 a new
        /// banner is requested every 601 ticks.
        /// </summary>
        protected void t_Elapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                if (bannerAdCount  < banner_ad_refresh_count)
                {
                    bannerAdCount++;
                }
                else
                {
                    bannerAdCount = 0;
                    _bannerAd.RequestAd();
                }

                // The interstitial and reward-video flags are one-shot: each is cleared before its
                // load call, so one request is made per time the flag is set.
                if (requestInterstitial)
                {
                    requestInterstitial = false;
                    LoadFullScreenAd();

                }

                if (can_load_reward_video)
                {
                    can_load_reward_video = false;
                    LoadRewardAd();
                }
                

            }
            catch(Exception e1) 
            {
            }
        }

        #region  Ad Managenemnt

        public AdManager _ads;
        public TweenAccesors.TweenTexture2D _number_show;

        private void LoadFullScreenAd()
        {
            _ads.LoadInterstitial();
          
        }

       

        /// <summary>
        /// These wrappers pass through to the AdManager created in Initialize, so they must not be
        /// called before Initialize has run.
        /// </summary>
        public bool Is_Interstitial_Loaded()
        {
           return _ads.Is_Interstitial_Loaded();
        }

        private void LoadRewardAd()
        {
            _ads.LoadRewardAd();
        }

        public void ShowRewardedVideo()
        {
            _ads.ShowRewardedVideo();
        }

        public bool IsRewardLoaded()
        {
            return _ads.IsRewardLoaded();            
        }

        public bool Is_Any_Vidoe_Ad_Available()
        {
            return _ads.Is_Any_Video_Ad_Available();
        }
       
        public void ShowInterstitialAd(int level)
        {
              _ads.ShowInterstitialAd(level);
            
        }
        #endregion

        #region Hander to Rewrad Ads

        /// <summary>
        /// Called when a rewarded video finishes. When free_coins is set, a pending free power,
        /// chosen by its name string, takes priority over coins. The power flag and name are
        /// cleared so the reward is not granted twice, and the method returns without awarding
        /// coins.
        /// </summary>
        internal void Reward_User(string ad_network)
        {
            if (free_coins == true)
            {
                if(GamePlay.Instance.is_free_power)
                {

                    if (GamePlay.Instance._free_power_string == "Rotor")
                    {
                        // The three booleans select exactly one power type to generate; an
                        // unrecognized name generates nothing but still clears the pending power.
                        GamePlay.Instance.Generate_Random_Powers(true, false, false);

                    }
                    else if (GamePlay.Instance._free_power_string == "Bomb")
                    {
                        GamePlay.Instance.Generate_Random_Powers(false, true, false);

                    }
                    else if (GamePlay.Instance._free_power_string == "Collect_Color_Blast")
                    {
                        GamePlay.Instance.Generate_Random_Powers(false, false, true);

                    }
                    GamePlay.Instance.is_free_power = false;
                    GamePlay.Instance._free_power_string="";
                    return;
                }


                // Adds ten coins, saves the total under slot 2 and starts the animated coin
                // overlay showing the same amount.
                MainPage.TotalCoins += 10;
                MainPage.storeLevelAndTotalScore(2, MainPage.TotalCoins);
                ScreenManager._instance.RewardCoin(10);
            }
            else
            {
                // When free_coins is not set, the video was watched for extra moves in gameplay.
                GamePlay.Instance.RewardUserMoves();
            }
        }

        /// <summary>
        /// Called when a video closes. For a moves video it notifies gameplay only if no reward was
        /// granted. For a free-coin video it resets free_coins so the next video defaults to the
        /// moves path.
        /// </summary>
        internal  void CloseVideo()
        {
            if (free_coins == false)
            {
                if (GamePlay.is_user_rewarded == false)
                {
                    GamePlay.Instance.UserClosedVideoWithoutReward();
                }
            }
            else
            {
                free_coins = false;
            }
        }
        /// <summary>
        /// Static flag that routes the next video reward; it is set elsewhere before a coin or
        /// power video is shown.
        /// </summary>
        internal static bool free_coins =false ;
        #endregion


        #region Loading Assets

        protected override void LoadContent()
        {

            #region device orientation and device height and width
            
            // GetOrientation always returns Portrait, so the virtual size here is 480 wide by 800
            // high.
            if (GetOrientation() == Orientation.Landscape)
            {
                device_width = 800;
                device_height = 480;
                screen_orientation = Orientation.Landscape;
            }
            else
            {
                device_width = 480;
                device_height = 800;
                screen_orientation = Orientation.Portrait;
            }
            #endregion
            // The boxing adapter scales the virtual resolution to fit the window and letterboxes
            // the rest, and the camera's view matrix is what Draw hands to the sprite batch.
            MyCamera.ViewportAdapters.BoxingViewportAdapter viewportAdapter = new MyCamera.ViewportAdapters.BoxingViewportAdapter(Game.Window, GraphicsDevice, device_width, device_height);
            _camera = new MyCamera.Camera2D(viewportAdapter);
            _camera.Zoom = 1.0f;

            skeletonRenderer = new Spine.SkeletonRenderer(GraphicsDevice);
            // Spine skeleton textures are treated as straight alpha.
            skeletonRenderer.PremultipliedAlpha = false;

            // Orthographic projection with the top at 0 and the bottom at device_height, so Spine
            // skeletons use the same y-down coordinates as sprites.
            skeleton_projection = Matrix.CreateOrthographicOffCenter(0, device_width, device_height, 0, 1, 0);
            
            //loading all Game Assets
            screenManagerContent = Game.Content;
            spriteBatch = new SpriteBatch(Game.GraphicsDevice);
            GameFont = screenManagerContent.Load<SpriteFont>("game_font");
            _number_show = new TweenAccesors.TweenTexture2D(screenManagerContent.Load<Texture2D>("num"), new Vector2(0f, 0f), new Vector2(1f, 1f), 0, Color.White);
            blank = screenManagerContent.Load<Texture2D>("blank");

            fadedRect = new Rectangle(0, 0, GraphicsDevice.Viewport.Width, GraphicsDevice.Viewport.Height);

            #region Tween Accesors

            // Tween accessors are registered globally in the tween engine, so registration happens
            // only once, together with the first TweenManager. Any exception from registering an
            // accessor again is swallowed.
            if (tweenManager == null)
            {

                tweenManager = new TweenManager();
                try
                {
                    TweenEngine.Tween.registerAccessor(typeof(TweenAccesors.TweenObject), new TweenAccesors.Vector2Accessor());
                    TweenEngine.Tween.registerAccessor(typeof(TweenAccesors.TweenTexture2D), new TweenAccesors.SpriteAccessor());
                    // Caps the number of waypoints a single tween may have at 10.
                    TweenEngine.Tween.setWaypointsLimit(10);
                }
                catch (Exception e) { };
            }

            #endregion
            //Forward to base
            base.LoadContent();
        }

        #endregion

        public  Activity1 _activiy;
        /// <summary>
        /// Builds a non-cancelable alert with one OK button and shows it on the Android UI thread,
        /// because the game loop does not run there. Pressing OK reapplies immersive full-screen
        /// mode, which the dialog would otherwise leave off.
        /// </summary>
        public void ShowAlertDialog(string title, string message)
        {
            AlertDialog.Builder alert = new AlertDialog.Builder(Activity1._instance);
            alert.SetTitle(title);
            alert.SetMessage(message);

            alert.SetPositiveButton("OK", (senderAlert, args) =>
            {
                Do_full_screen();
            });

            alert.SetCancelable(false);
            alert.SetOnCancelListener(_activiy);
            _activiy.RunOnUiThread(() =>
            {
                alert.Show();
            });
        }

        /// <summary>
        /// Fixed to Portrait, which is what LoadContent uses to pick the virtual resolution.
        /// </summary>
        private ScreenManager.Orientation GetOrientation()
#region Device orientation
        {
            return Orientation.Portrait;
        }
        #endregion

        #region Update Configuration
        /// <summary>
        /// Rebuilds everything that depends on the virtual resolution after screen_orientation
        /// changes. The sizes are swapped, the camera and Spine projection are recreated, each
        /// registered screen lays itself out again, and the ad placement is refreshed for the
        /// active screen.
        /// </summary>
        public void UpdateConfiguration()
        {
           
            if (screen_orientation == Orientation.Landscape)
            {
                device_width = 800;
                device_height = 480;
            }
            else
            {
                device_width = 480;
                device_height = 800;
            }
            MyCamera.ViewportAdapters.BoxingViewportAdapter viewportAdapter = new MyCamera.ViewportAdapters.BoxingViewportAdapter(Game.Window, GraphicsDevice, device_width, device_height);
            _camera = new MyCamera.Camera2D(viewportAdapter);

            _camera.Zoom = 1.0f;

            foreach (GameScreen  _screen in gameScreens)
            {
                _screen.UpdateConfiguration();
            }
            
            // Before any screen has been set there is no ad layout to apply, so the ad update is
            // skipped.
            if (updateableGameScreen != null)
            {
                _ads.UpdateAds(updateableGameScreen.isTopAddAvailable, updateableGameScreen.isBottomAddAvailable);
                
            }


            skeleton_projection = Matrix.CreateOrthographicOffCenter(0, device_width, device_height, 0, 1, 0);

        }

        #endregion

        #region Drawing All Content

        /// <summary>
        /// Clears to black, then draws everything in one deferred sprite batch transformed by the
        /// camera, so screens draw in virtual coordinates.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            //Refresh the draw call
            GraphicsDevice.Clear(Color.Black);
            //register the sprite batch to the managed camera
            Matrix viewMatrix = _camera.GetViewMatrix(Vector2.Zero);
            spriteBatch.Begin(SpriteSortMode.Deferred, transformMatrix: viewMatrix);
            #region Logic to Draw
            
            // With no faded screen only the current screen is drawn. Otherwise the faded screen is
            // drawn first and the current screen over it, so an overlay such as a message box
            // appears on top of the screen it paused.
            if (null == fadedGameScreen)
            {
                gameScreens[gameScreens.IndexOf(drawableGameScreen)].Draw(gameTime);
                AddPageGameScreen = drawableGameScreen;
            }
            else
            {
                gameScreens[gameScreens.IndexOf(fadedGameScreen)].Draw(gameTime);
                AddPageGameScreen = drawableGameScreen;
              gameScreens[gameScreens.IndexOf(drawableGameScreen)].Draw(gameTime);                
            }
#endregion

            // The coin reward overlay is drawn last so it sits above every screen.
            _coin_reward.Draw(spriteBatch, GameFont, this);

            spriteBatch.End();
            //forward the call to the plumbing
            base.Draw(gameTime);
        }
        #endregion

        #region Update

        /// <summary>
        /// Only updateableGameScreen receives input and logic updates; a faded background screen
        /// stays frozen.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            //plumbing to the updateable screen
            if (GamePad.GetState(PlayerIndex.One).Buttons.Back == ButtonState.Pressed)
            {
                onBackKey();
            }

#region Full Screen Setup
            
            gameScreens[gameScreens.IndexOf(updateableGameScreen)].Update(gameTime);
		    

#endregion
			
            // Advances all running tweens by the frame time in seconds, so tweens started by the
            // helper methods below progress only while Update runs.
            tweenManager.update((float)gameTime.ElapsedGameTime.TotalSeconds);
            
            _coin_reward.Update(this);
            base.Update(gameTime);
        }

        #endregion

        /// <summary>
        /// Starts the coin overlay animation for the given amount; it is then advanced in Update
        /// and drawn in Draw.
        /// </summary>
        public void RewardCoin(int coin_count)
        {
            _coin_reward.Initialize(coin_count, this);
        }

        #region Tweens

        /// <summary>
        /// targetRelative adds the value to the property's current value: a property at 100 tweened
        /// with 50 ends at 150, whereas UpdateTweenTarget with 50 ends at 50.
        /// </summary>
        public void UpdateTween(TweenAccesors.TweenObject _tweenObject, int _accessor, float duration, float relativeTargetPosition)
        {
            Tween.to(_tweenObject, _accessor, duration)
                .ease(_tweenObject.Equation)
                .targetRelative(relativeTargetPosition)
                .start(tweenManager);
        }

        public void UpdateTweenTarget(TweenAccesors.TweenObject _tweenObject, int _accessor, float duration, float relativeTargetPosition)
        {
            Tween.to(_tweenObject, _accessor, duration)
                .ease(_tweenObject.Equation)
                .target(relativeTargetPosition)
                .start(tweenManager);
        }

        /// <summary>
        /// Two-value tween to an absolute target, eased with the object's own equation.
        /// </summary>
        public void UpdateTween(TweenAccesors.TweenObject _tweenObject, int _accessor, float duration, Vector2 _target_position)
        {
            Tween.to(_tweenObject, _accessor, duration)
                .ease(_tweenObject.Equation)
                .target(_target_position.X, _target_position.Y)
                .start(tweenManager);
        }

        /// <summary>
        /// With isReward_load the object slides to (0, 0) in one second and stays. Otherwise it
        /// takes 0.5 s to reach (0, 0), waits 2 s, then takes 0.5 s to move to (-510, -510), about
        /// 3 s in all.
        /// </summary>
        public void UpdateComplete(TweenAccesors.TweenObject _tweenObject, bool isReward_load = false)
        {
            if (isReward_load)
            {
                Tween.to(_tweenObject, 0, 1f).target(0f, 0f).ease(_tweenObject.Equation).start(tweenManager);
                return;
            }

            Timeline.createSequence()
                .push(Tween.to(_tweenObject, 0, 0.5f).target(0f, 0f).ease(_tweenObject.Equation))
                .push(Tween.to(_tweenObject, 0, 0.5f).target(-510f, -510f).ease(_tweenObject.Equation).Delay(2f))
                .start(tweenManager);
        }

        /// <summary>
        /// Resets the sprite to invisible, zero scale and the centre of the virtual screen, which
        /// is (240, 400) in portrait. In the first 1.5 s it grows to 1.5 and fades in; in the next
        /// 1 s it flies to target while shrinking to the given scale, 2.5 s in all.
        /// </summary>
        public void Update_Power(TweenAccesors.TweenTexture2D _tweenObject, Vector2 target, float scale)
        {
            _tweenObject.setTransparency(0f);
            _tweenObject.setPosition(device_width / 2, device_height / 2);
            _tweenObject.setScale(0f, 0f);

            Timeline.createSequence()
                .beginParallel()
                    .push(Tween.to(_tweenObject, 3, 1.5f).target(1.5f, 1.5f).ease(TweenEquations.easeOutBack))
                    .push(Tween.to(_tweenObject, 5, 1.5f).target(1f).ease(TweenEquations.easeNone))
                .end()
                .beginParallel()
                    .push(Tween.to(_tweenObject, 1, 1f).target(target.X, target.Y).ease(TweenEquations.easeInSine))
                    .push(Tween.to(_tweenObject, 3, 1f).target(scale, scale).ease(TweenEquations.easeInSine))
                .end()
                .start(tweenManager);
        }

        /// <summary>
        /// Settles the sprite over 1 s, then over 0.75 s moves it to target while another property
        /// goes to 0, all eased with sine-in.
        /// </summary>
        public void Update_Point(TweenAccesors.TweenTexture2D _tweenObject, Vector2 target)
        {
            Timeline.createSequence()
                .push(Tween.to(_tweenObject, 3, 1f).target(1f, 1f).ease(TweenEquations.easeOutBack))
                .beginParallel()
                    .push(Tween.to(_tweenObject, 1, 0.75f).target(target.X, target.Y).ease(TweenEquations.easeInSine))
                    .push(Tween.to(_tweenObject, 5, 0.75f).target(0f).ease(TweenEquations.easeInSine))
                .end()
                .start(tweenManager);
        }

        public void UpdateTween(TweenAccesors.TweenTexture2D _tweenObject, int _accessor, float duration, Vector2 _targetPosition, TweenEquation _equation)
        {
            Tween.to(_tweenObject, _accessor, duration)
                .ease(_equation)
                .target(_targetPosition.X, _targetPosition.Y)
                .start(tweenManager);
        }

        /// <summary>
        /// Resets the scale to 0.5 each call. With isRotateBolck a single tween pulses back and
        /// forth 100 times; otherwise a move-to-target and a second tween run together and the
        /// whole pair restarts from the beginning 100 times.
        /// </summary>
        public void UpdateHand(TweenAccesors.TweenTexture2D _tweenObject, Vector2 target, bool isRotateBolck = false)
        {
            _tweenObject.setScale(0.5f, 0.5f);

            if (isRotateBolck)
            {
                Tween.to(_tweenObject, 3, 1f).target(0.3f, 0.3f).ease(TweenEquations.easeNone)
                    .Delay(0f)
                    .repeatYoyo(100, 0f)
                    .start(tweenManager);
                // Returns early so the pulsing tween and the move timeline are never started
                // together on the same object.
                return;
            }

            Timeline.createParallel()
                .beginParallel()
                    .push(Tween.to(_tweenObject, 1, 1f).target(target.X, target.Y).ease(TweenEquations.easeNone))
                    .push(Tween.to(_tweenObject, 5, 2f).target(0.1f, 0.1f).ease(TweenEquations.easeNone))
                .end()
                .Delay(0f)
                .repeat(100, 0f)
                .start(tweenManager);
        }

        /// <summary>
        /// The back-star branch makes the sprite fully opaque and tweens two properties over 0.5 s.
        /// The front-star branch starts at scale 2 and rotation 360 and over 0.25 s reaches
        /// _finalScale and final_rotation, so with the default rotation of 0 the star turns one
        /// full turn as it shrinks into place.
        /// </summary>
        public void UpdateStar(TweenAccesors.TweenTexture2D _tweenObject, Vector2 _finalScale, bool _isBackStar = false, float final_rotation = 0f)
        {
            if (_isBackStar)
            {
                _tweenObject.setTransparency(1f);
                Timeline.createParallel()
                    .beginParallel()
                        .push(Tween.to(_tweenObject, 3, 0.5f).target(_finalScale.X, _finalScale.Y).ease(TweenEquations.easeNone))
                        .push(Tween.to(_tweenObject, 5, 0.5f).target(0f, 0f).ease(TweenEquations.easeNone))
                    .end()
                    .Delay(0f)
                    .start(tweenManager);
                return;
            }

            _tweenObject.setScale(2f, 2f);
            _tweenObject.setRotation(360f);
            Timeline.createParallel()
                .beginParallel()
                    .push(Tween.to(_tweenObject, 3, 0.25f).target(_finalScale.X, _finalScale.Y).ease(TweenEquations.easeNone))
                    .push(Tween.to(_tweenObject, 4, 0.25f).target(final_rotation).ease(TweenEquations.easeNone))
                .end()
                .Delay(0f)
                .start(tweenManager);
        }

        #endregion

        /// <summary>
        /// Disposes the ad timer and nulls it so that a later Initialize creates a fresh one.
        /// </summary>
        protected override void UnloadContent()
        {
            t?.Dispose();
            t = null;
            base.UnloadContent();
        }

        /// <summary>
        /// Hit test of the last gesture position against the back button, in world coordinates.
        /// </summary>
        public bool IsClickBackKey(Rectangle _backButton)
        {
            if (checkPoints(_backButton))
            {
                return true;
            }
            return false;
        }

        #region Screen Management

        public List<GameScreen> screenList
        {
            get { return gameScreens; }
        }

        /// <summary>
        /// Makes ScreenInstance current. With isPreviousScreenFaded the screen being left stays
        /// drawn underneath; otherwise any faded screen is dropped. A screen not yet in gameScreens
        /// gets this manager, LoadContent and Initialize exactly once. Every call runs ReInitialize
        /// and SetAdRectangle, reapplies full-screen mode and repositions ads for the new screen.
        /// </summary>
        public void setCurrentScreen(GameScreen ScreenInstance, bool isPreviousScreenFaded = false, bool isWordListAlwaysUpdates = false)
        {
            if (isPreviousScreenFaded)
            {
                fadedGameScreen = drawableGameScreen;
            }
            else
            {
                fadedGameScreen = null;
            }

            // List.Contains uses reference or Equals comparison, so passing the same singleton
            // screen again only reinitializes it and never loads content twice.
            if (!gameScreens.Contains(ScreenInstance))
            {
                gameScreens.Add(ScreenInstance);
                ScreenInstance.screenManager = this;
                ScreenInstance.LoadContent();
                updateableGameScreen = ScreenInstance;
                updateableGameScreen.Initialize();
            }

            updateableGameScreen = ScreenInstance;
            drawableGameScreen = updateableGameScreen;
            updateableGameScreen.myGestureType = drawableGameScreen.myGestureType;
            updateableGameScreen.ReInitialize();
            updateableGameScreen.SetAdRectangle();
            // Static flag raised on every screen change.
            isScreenChange = true;
            Do_full_screen();
            _ads.UpdateAds(updateableGameScreen.isTopAddAvailable, updateableGameScreen.isBottomAddAvailable);
        }

        /// <summary>
        /// Returns to the screen kept under the current overlay, making it both updated and drawn
        /// and clearing the faded slot. Does nothing when no screen is faded.
        /// </summary>
        public void swapScreen()
        {
            if (fadedGameScreen != null)
            {
                updateableGameScreen = fadedGameScreen;
                updateableGameScreen.SetAdRectangle();
                updateableGameScreen.myGestureType = fadedGameScreen.myGestureType;
                drawableGameScreen = updateableGameScreen;
                fadedGameScreen = null;
                isScreenChange = true;
                _ads.UpdateAds(updateableGameScreen.isTopAddAvailable, updateableGameScreen.isBottomAddAvailable);
                Do_full_screen();
            }
        }

        #endregion

        #region Touch Checks

        /// <summary>
        /// Converts the last gesture from screen to world coordinates and tests it against the
        /// rectangle. Convert.ToInt32 rounds to the nearest integer (99.6 becomes 100), and
        /// Rectangle.Contains includes the left and top edges but excludes the right and bottom.
        /// </summary>
        public bool checkPoints(Rectangle rectangleName)
        {
            Vector2 worldPosition = _camera.ScreenToWorld(gesture1.Position);
            return rectangleName.Contains(Convert.ToInt32(worldPosition.X), Convert.ToInt32(worldPosition.Y));
        }

        /// <summary>
        /// Strict comparisons on every side, so a touch exactly on any edge of the asset area is a
        /// miss, unlike the Rectangle overload, which accepts the left and top edges.
        /// </summary>
        public bool checkPoints(Vector2 vectorName, int assets_Width, int assets_height)
        {
            Vector2 worldPosition = _camera.ScreenToWorld(gesture1.Position);
            if (worldPosition.X > vectorName.X && worldPosition.X < vectorName.X + assets_Width &&
                worldPosition.Y > vectorName.Y && worldPosition.Y < vectorName.Y + assets_height)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same test for an explicit position instead of the stored gesture, using the float
        /// Contains overload with no rounding.
        /// </summary>
        public bool checkPoints(Rectangle rectangleName, Vector2 tappingPos)
        {
            Vector2 worldPosition = _camera.ScreenToWorld(tappingPos);
            return rectangleName.Contains(worldPosition.X, worldPosition.Y);
        }

        #endregion

        /// <summary>
        /// Overwrites one shared static Rectangle; since Rectangle is a struct, the caller receives
        /// its own value copy.
        /// </summary>
        public static Rectangle Rectangle(int x, int y, int width, int height)
        {
            rect.X = x;
            rect.Y = y;
            rect.Width = width;
            rect.Height = height;

            return rect;
        }

        /// <summary>
        /// Draws black over the whole back buffer with opacity fading_percentage / 100, so 0 leaves
        /// the scene unchanged, 50 darkens it by half and 100 turns it fully black. It opens and
        /// closes its own batch without the camera transform, so it must be called while
        /// spriteBatch is not already begun.
        /// </summary>
        public void fade(float fading_percentage)
		{
			spriteBatch.Begin();
			//fade in
			#region fade routine
			spriteBatch.Draw(blank, fadedRect, Color.Black*(fading_percentage/100));
			#endregion

			//forward the end call to the plumbing

			spriteBatch.End();
            
		}


        /// <summary>
        /// Returns true when the active screen shows a server banner and the last touch falls on
        /// adProviderRectangle. The click counts as handled even if the ad has no URL or no app can
        /// open it; any exception while launching reports false.
        /// </summary>
        public bool isClickOnAdd()
        {
            if (updateableGameScreen.isServerAddAvailable)
            {
                if (checkPoints(adProviderRectangle))
                {

                    try
                    {
                        
                        if (_bannerAd.CLickURL != null && _bannerAd.CLickURL != "")
                        {
                            Android.Net.Uri uri = Android.Net.Uri.Parse(_bannerAd.CLickURL);

                            Android.Content.Intent _lunchBrowser = new Android.Content.Intent(Android.Content.Intent.ActionView, uri);

                            // The browser is started only if at least one installed activity can
                            // handle the view intent, so StartActivity is not called with nothing
                            // to receive it.
                            if (Activity1._instance.PackageManager.QueryIntentActivities(_lunchBrowser, 0).Count > 0)
                            {
                                Activity1._instance.StartActivity(_lunchBrowser);
                                
                            }

                           
                        }
                        
                        
                        return true;
                    }
                    catch
                    {
                        return false;
                    }
                    
                }
                else
                {
                    return false;
                }
            }
                return false;
        }

        /// <summary>
        /// Back-key routing: on the level page it asks to exit. On other screens, except the splash
        /// and game-summary pages, it opens the message box as an overlay when nothing is faded,
        /// reports a skipped reward when leaving the reward-video or buy screens, and otherwise
        /// returns to the faded screen. From the game summary it goes back to the level page.
        /// </summary>
        public void onBackKey()
        { 
   
            if (updateableGameScreen == LevelPage.Instance)
            {
                ShowExitDialog();
            }
            else
            {
                if (updateableGameScreen != LevelPage.Instance && updateableGameScreen != Shared.SplashScreen.Instance && Toy_Blast.GamePlay.isGameSummaryPage == false)
                {
                    if (fadedGameScreen == null)
                    {
                        setCurrentScreen(MessageBox.Instance, true);
                    }
                    else
                    {
                        if (updateableGameScreen == RewardVideoPopUp.Instance || updateableGameScreen == Toy_Blast.BuyScreen.Instance)
                        {
                            GamePlay.Instance.UserClosedVideoWithoutReward();
                        }
                        else
                        {
                            swapScreen();
                        }
                    }
                }
                else
                {
                    if (updateableGameScreen == LevelPage.Instance)
                    {
                        LevelPage.Instance.onBackKey();
                    }
                    else
                    {
                        if (Toy_Blast.GamePlay.isGameSummaryPage == true )
                        {
                            // The summary flag is cleared before switching so that a second Back
                            // press is not routed as a summary exit again.
                            Toy_Blast.GamePlay.isGameSummaryPage = false;
                            setCurrentScreen(LevelPage.Instance,false );
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Non-cancelable exit prompt shown on the UI thread. "Yes" moves the activity to the
        /// background rather than finishing it, and "No" restores immersive full-screen mode.
        /// </summary>
        public  void ShowExitDialog()
        {
            AlertDialog.Builder alert = new AlertDialog.Builder(Activity1._instance);
            alert.SetTitle("Do you want to exit ?");
            alert.SetPositiveButton("Yes", (senderAlert, args) =>
            {
                Game.Activity.MoveTaskToBack(true);
            });

            alert.SetNegativeButton("No", (senderAlert, args) =>
            {
                Do_full_screen();
            });
            alert.SetCancelable(false);
            alert.SetOnCancelListener(_activiy);
           _activiy.RunOnUiThread(() =>
            {
                alert.Show();
            });
        }
        /// <summary>
        /// ORs the low-profile, hide-navigation, full-screen and immersive-sticky flags into the
        /// current system UI visibility, so any flags already set are kept. It is called after
        /// dialogs and screen changes because those can bring the system bars back.
        /// </summary>
        public void Do_full_screen()
        {
             int uiOptions = (int)_activiy.Window.DecorView.SystemUiVisibility;
                uiOptions |= (int)SystemUiFlags.LowProfile;
                uiOptions |= (int)SystemUiFlags.HideNavigation;
                uiOptions |= (int)SystemUiFlags.Fullscreen;
                uiOptions |= (int)SystemUiFlags.ImmersiveSticky;             
                _activiy.Window.DecorView.SystemUiVisibility = (StatusBarVisibility)uiOptions; 
        }
    }
}
