/*
 * Runs the game's title screen and acts as the shared holder for progress and settings loaded from
 * the local database. ReInitialize prepares the logo animation and starts a looping pulse on the
 * play button, Draw paints background, logo and button, and Update restarts the pulse, shows the
 * update prompt and sends taps to UpdteButtons. The static GetCScoreList reads the saved rows into
 * static arrays and into other screens' fields, and storeCoinForLevel and storeLevelAndTotalScore
 * write results back. Most database calls catch every exception and return nothing to the caller.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using TweenEngine;
using Toy_Blast;
#endregion

namespace Shared
{
    internal sealed class MainPage : GameScreen
    {
        #region Fields

        const int numberOfButton = 1;
        /// <summary>
        /// Only Y_gap gets the initializer; X_gap starts at zero until ReInitialize centers it.
        /// UpdateConfiguration later overwrites Y_gap with 400.
        /// </summary>
        int X_gap, Y_gap = 225;
        const int Buttons_gap = 17;
        int buttonGap;
        
        int About_HelpImageButton_Width;

        public Texture2D button;
        Texture2D logo_text;
        public Texture2D[] _fb_buttons = new Texture2D[2];

        /// <summary>
        /// Static so the loaders and savers can reach them without an instance; GetCScoreList fills
        /// them and storeLevelAndTotalScore writes LevelNumber back out.
        /// </summary>
        public static int LevelNumber, TotalScoreUpdate, TotalCoins;
        Color AllColor;
        public static bool isSettingButton = false;
        public float fb_scale = 0.65f;
        public float y_gap_fb = 350;
        static MainPage mainPage;
        /// <summary>
        /// Slots 0 to 4 hold the Sound, Music, Review, Launch and Language columns of the first
        /// score row; 4 uses -1 when no language is stored, the others use 0.
        /// </summary>
        public static int[] settingArray = new int[5];
        /// <summary>
        /// Indexed by level number minus one, so the arrays cover levels 1 to 1200; a level stored
        /// above 1200 or below 1 would fall outside them.
        /// </summary>
        public int[] adventure_starList_ = new int[1200];
        public int[] score_list = new int[1200];
        public Texture2D textBackground;
        /// <summary>
        /// Five counts read from the second score row; these are separate from
        /// LevelPage.Instance._power_count, which is filled from the third row.
        /// </summary>
        public static int[] _power_count = new int[5];
        public static Random ran = new Random();
        public string button_text = "";
        /// <summary>
        /// Handed to each pulse timeline as its callback; Update polls its is_finished flag to
        /// start the next pulse.
        /// </summary>
        Toy_Blast.Code_Files.OnComlpete onComlpete = null;
        SpineAnimation logo;
        TweenAccesors.TweenTexture2D _play_button;
        float y_for_other_button;
        int x_for_other_button;

     
        #endregion

        #region Initialization

        /// <summary>
        /// Constructor.
        /// </summary>
        MainPage()
        {
            // Non-English text is drawn smaller (0.7 against 0.9); any other language value leaves
            // Text_Scaling as the base class set it.
            switch (ScreenManager.language)
            {
                case ScreenManager.Language.English:
                    Text_Scaling = 0.9f;
                    break;
                case ScreenManager.Language.NonEnglish:
                    Text_Scaling = 0.7f;
                    break;
            }
            myGestureType = GestureType.Tap;
            isBottomAddAvailable = false; 

           
        }

        public static MainPage Instance
        {
            get
            {
                // Created on first access and reused afterwards, so every static helper that goes
                // through Instance shares the same arrays.
                if (mainPage == null)
                {
                    mainPage = new MainPage();
                }

                return mainPage;
            }
        }
        int buttonNumber;

        public override void Initialize()
        {
            AllColor = new Color(255, 243, 0);
            TotalScoreUpdate = 0;
            base.Initialize();
            
        }
        bool initialize_spine = false;
        /// <summary>
        /// Runs each time the screen is shown, so the logo animation and the play-button tween are
        /// rebuilt every time the player comes back here.
        /// </summary>
        public override void ReInitialize()
        {
            AudioManager.PlayMusic("music", true);
            isSettingButton = true;
            // Centers a button of Button_Width horizontally, e.g. a 480 wide device and a 200 wide
            // button give an X_gap of 140.
            X_gap = ((Device_Width - Button_Width) / 2);
            About_HelpImageButton_Width = 80;
            buttonGap = 20;            
            GamePlay.isGameSummaryPage = false;            
            GetTotalScore();

            buttonNumber = 0;

            // A fresh logo is built each visit; initialize_spine is cleared so the first Update
            // starts its animation rather than ReInitialize doing it.
            logo = new SpineAnimation("logo", false);
            logo.Initialize(false);
            initialize_spine = false;
            
            // Must run before the play button is placed: it sets Y_gap to 400, so the button lands
            // at Y_gap + 120 = 520.
            UpdateConfiguration();
            int mappingNumber = ScreenManager.gameScreens.IndexOf(LevelPage.Instance);


            // Any tween still running on the button from an earlier visit is stopped first,
            // otherwise it would keep overriding the position and scale reset below.
            screenManager.tweenManager.killTarget(_play_button);
            _play_button.setPosition(Device_Width / 2, Y_gap + 120);
            _play_button.setScale(1.0f, 1.0f);
            onComlpete = new Toy_Blast.Code_Files.OnComlpete();
            // Two one-unit steps move the button's tweened pair to (0.93, 1.07) and then to (1.07,
            // 0.93); when the sequence finishes, Update sees onComlpete.is_finished and starts an
            // identical sequence, so the two steps keep repeating.
            Timeline.createSequence()
                   .beginSequence()
                       .push(Tween.to(_play_button, 3, 1).
                       target(0.93f, 1.07f).ease(TweenEquations.easeNone))
                       .push(Tween.to(_play_button, 3, 1).
                       target(1.07f, 0.93f).ease(TweenEquations.easeNone))
                   .end()
                   .start(screenManager.tweenManager)
                   .setCallback(onComlpete);


            // LevelPage is taken out of the screen list if it is present; IndexOf returns -1 when
            // it is absent, and that case is skipped.
            if (mappingNumber != -1)
                ScreenManager.gameScreens.RemoveAt(mappingNumber);
            base.ReInitialize();
        }

        public override void LoadContent()
        {
            textBackground = LoadAsset<Texture2D>("mainPageBackGround");
            logo_text = LoadAsset<Texture2D>("XML_Asset\\logo2");
            _fb_buttons[0] = LoadAsset<Texture2D>("fb_signin");
            _fb_buttons[1] = LoadAsset<Texture2D>("fb_share");
            base.LoadContent();
        }

        #endregion
   
        #region Draw

        public override void Draw(GameTime gameTime)
        {
            // Drawn first across the whole screen so the logo and button sit on top of it.
            spriteBatch.Draw(textBackground, Rectangle(0, 0, Device_Width, Device_Height), Color.White);
            logo.Draw(spriteBatch, screenManager, Vector2(Device_Width / 2, 300));
            // The origin is the texture's center, so the button stays centered on its position
            // while the tweened scale stretches it.
            spriteBatch.Draw(_play_button._image, _play_button.getPosition(), null, _play_button.getColor(), _play_button.getRotation(), Vector2(_play_button._image.Width / 2, _play_button._image.Height / 2), _play_button.getScale(), SpriteEffects.None, 0);
           
            base.Draw(gameTime);
        }

        #endregion
    
        #region UpdateConfiguration

        public override void UpdateConfiguration()
        {
            Y_gap = 400;
            y_for_other_button = 690;
            x_for_other_button = 0;

            base.UpdateConfiguration();
        }


        #endregion

        #region Update
        public override void Update(GameTime gameTime)
        {
            // The flag is cleared before the prompt is shown, so one report of a new version
            // produces only one dialog.
            if(ScreenManager.isNewVersionAvailable)
            {
                ScreenManager.isNewVersionAvailable = false;
                NewVersionPopUp();
            }
            // Starts the logo animation once, on the first frame after ReInitialize created it.
            if (initialize_spine == false)
            {
                initialize_spine = true;
                logo.SetAnimation(0, false);
            }
            // Resetting the flag before building the new timeline means each finished sequence
            // starts exactly one replacement.
            if (onComlpete.is_finished == true)
            {
                onComlpete.is_finished = false;

                Timeline.createSequence()
                   .beginSequence()
                       .push(Tween.to(_play_button, 3, 1).
                       target(0.93f, 1.07f).ease(TweenEquations.easeNone))
                       .push(Tween.to(_play_button, 3, 1).
                       target(1.07f, 0.93f).ease(TweenEquations.easeNone))
                   .end()
                   .start(screenManager.tweenManager)
                   .setCallback(onComlpete);
            }

            logo.UpdateSlow(gameTime);
            // IsButtonClicked and ButtonNumber come from the base screen; the flag is cleared
            // before dispatch so one tap triggers one action.
            if (IsButtonClicked)
            {
                IsButtonClicked = false;
                UpdteButtons(ButtonNumber);
            }
            // Drains the pending gestures, stopping as soon as one lands on the ad area; the
            // gesture field is left holding the last one read.
            while (TouchPanel.IsGestureAvailable)
            {

                gesture = TouchPanel.ReadGesture();
                if (screenManager.isClickOnAdd())
                {
                    break;
                }

            }
     
            base.Update(gameTime);
        }

        
        public void drawButtonsAndTexts()
        {
            for (int k=0; k< numberOfButton;k++)
            {
            }
            
        }
        /// <summary>
        /// Dispatches a button index: 0 and 2 both stop the button pulse and open LevelPage, with 0
        /// also switching music to "bg"; 1 asks for a review; 5 and 6 toggle settings. Any other
        /// index does nothing.
        /// </summary>
        public void UpdteButtons(int buttonNumber)
        {
            switch (buttonNumber)
            {
                case 0:
                    {

                        screenManager.tweenManager.killTarget(_play_button);
                        AudioManager.PlayMusic("bg", true);
                        screenManager.setCurrentScreen(LevelPage.Instance);
                    }
                    break;
                case 2: {screenManager.tweenManager.killTarget(_play_button); screenManager.setCurrentScreen(LevelPage.Instance); }
                   
                    break;
                case 1:

                    Shared.Helpers.FeedbackHelper.Default.Review();
                    break;
                case 5:
                    {
                        // Flips the Sound setting between 0 and 1 and stores the new value in
                        // database slot 0; a stored value other than 0 or 1 is left untouched.
                        switch (settingArray[0])
                        {
                            case 0:
                                {
                                    UpdateInfo(0, "1");
                                    settingArray[0] = 1;
                                }
                                break;
                            case 1:
                                {
                                    UpdateInfo(0, "0");
                                    settingArray[0] = 0;
                                }
                                break;
                        }
                    }
                    break;
                case 6:
                    {
                        // Flips the Music setting and stores it in slot 1: turning it to 1 stops
                        // music, turning it back to 0 restarts the "bg" track.
                        switch (settingArray[1])
                        {
                            case 0:
                                {
                                    UpdateInfo(1, "1");
                                    settingArray[1] = 1;
                                    AudioManager.StopMusic();
                                }
                                break;
                            case 1:
                                {
                                    UpdateInfo(1, "0");
                                    settingArray[1] = 0;
                                    AudioManager.PlayMusic("bg", true);


                                }
                                break;
                        }
                    }
                    break;
            }
        }
        /// <summary>
        /// Numbers are turned into strings with "" + value before UpdatePowerInfo; any exception is
        /// caught and the caller is not told.
        /// </summary>
        public static void UpdateDatabaseInfo(int power, int updatedValue, int id, int coins)
        {
            try
            {
                DBHelper.DatabaseHelperClass myDataHelperClass = new DBHelper.DatabaseHelperClass();
                myDataHelperClass.UpdatePowerInfo(power, id, "" + updatedValue, "" + coins);

            }
            catch
            {
            }
        }
        /// <summary>
        /// Writes one settings slot as text, e.g. UpdateInfo(0, "1") for the sound toggle; errors
        /// are swallowed the same way.
        /// </summary>
        public void UpdateInfo(int infoToUpdate, string updatedValue)
        {
            try
            {
                DBHelper.DatabaseHelperClass myDataHelperClass = new DBHelper.DatabaseHelperClass();
                myDataHelperClass.UpdateInfo(infoToUpdate, updatedValue);
            }
            catch
            {
            }
        }


    
        #endregion  

        #region Get Score
        enum Sound
        {
            On,
            Off
        }

        /// <summary>
        /// Loads all saved progress. Both arrays are zeroed first so levels with no row read as
        /// zero stars and zero score. Non-empty fields must be numeric text, since Convert.ToInt32
        /// throws on anything else and nothing here catches it.
        /// </summary>
        public static void GetCScoreList()
        {
            for (int i = 0; i < Instance.adventure_starList_.Length; i++)
            {
                Instance.adventure_starList_[i] = 0;
                Instance.score_list[i] = 0;
            }
            DBHelper.DatabaseHelperClass dbHelper = new DBHelper.DatabaseHelperClass();
            IList<DBHelper.tblScore> itemsAdventureStar = dbHelper.ReadModeInformation();
            IList<DBHelper.tblStar> itemsScore = dbHelper.ReadLevelInformation();
            if (itemsAdventureStar.Count > 0)
            {
                // Row 0 carries the reached level and the five settings; its TotalCoin column is
                // read as an ads flag, not as coins.
                LevelNumber = Convert.ToInt32(itemsAdventureStar[0].Level);
                
                if (itemsAdventureStar[0].Sound != "")
                {
                    settingArray[0] = Convert.ToInt32(itemsAdventureStar[0].Sound);
                }
                else
                {
                    settingArray[0] = 0;
                }
                if (itemsAdventureStar[0].Music != "")
                {
                    settingArray[1] = Convert.ToInt32(itemsAdventureStar[0].Music);
                }
                else
                {
                    settingArray[1] = 0;
                }
                if (itemsAdventureStar[0].Review != "")
                {
                    settingArray[2] = Convert.ToInt32(itemsAdventureStar[0].Review);
                }
                else
                {
                    settingArray[2] = 0;
                }
                if (itemsAdventureStar[0].Launch != "")
                {
                    settingArray[3] = Convert.ToInt32(itemsAdventureStar[0].Launch);
                }
                else
                {
                    settingArray[3] = 0;
                }
                if (itemsAdventureStar[0].Language != "")
                {
                    settingArray[4] = Convert.ToInt32(itemsAdventureStar[0].Language);
                }
                else
                {
                    settingArray[4] = -1;
                }
                // Exactly "1" turns ads off; any other value, empty included, turns them on.
                if(itemsAdventureStar[0].TotalCoin == "1")
                {
                    AdManager.is_enable_ads = false;
                }
                else
                {
                    AdManager.is_enable_ads = true;
                }


                // The same tblScore columns mean different things in each row: row 1 feeds coins
                // and power counts, row 2 the level-page powers, row 3 the game power flags, row 4
                // the chest rewards. With only four rows a fifth is inserted, so the next load
                // takes the five-row branch; any other count leaves those fields as they were.
                if (itemsAdventureStar.Count == 4)
                {
                    AssignToyBlastValues(itemsAdventureStar[1]);
                    AssignLevelPagePower(itemsAdventureStar[2]);
                    AssignGamePowerStatus(itemsAdventureStar[3]);
                    dbHelper.Insert(new DBHelper.tblScore("1"));
                }
                else if (itemsAdventureStar.Count == 5)
                {
                    AssignToyBlastValues(itemsAdventureStar[1]);
                    AssignLevelPagePower(itemsAdventureStar[2]);
                    AssignGamePowerStatus(itemsAdventureStar[3]);
                    AssignLevelPageRewards(itemsAdventureStar[4]);
                }


            }

            else
            {
                // With no saved row everything starts fresh at level 1 with zero coins and powers,
                // and language -1 as "not chosen".
                LevelNumber = 1;
                TotalCoins = 0;
                settingArray[0] = 0;
                settingArray[1] = 0;
                settingArray[2] = 0;
                settingArray[3] = 0;
                settingArray[4] = -1;
                _power_count[0] = 0;
                _power_count[1] = 0;
                _power_count[2] = 0;
                _power_count[3] = 0;
                _power_count[4] = 0;

            }

            if (itemsScore.Count > 0)
            {
                for (int i = 0; i < itemsScore.Count; i++)
                {

                    if (itemsScore[i].Star == "")
                    {
                        Instance.adventure_starList_[i] = 0;
                    }
                    else
                    {
                        // Placement follows the stored Level, not the row order, e.g. Level "3"
                        // with Star "2" sets adventure_starList_[2] to 2.
                        Instance.adventure_starList_[Convert.ToInt32(itemsScore[i].Level) - 1] = Convert.ToInt32(itemsScore[i].Star);
                    }
                    if (itemsScore[i].Score == "")
                    {
                        Instance.score_list[i] = 0;
                    }
                    else
                    {
                        Instance.score_list[Convert.ToInt32(itemsScore[i].Level) - 1] = Convert.ToInt32(itemsScore[i].Score);
                    }

                }
            }

        }

        /// <summary>
        /// Reads row 4: Language and Launch become the star-chest and toon-chest open flags, where
        /// empty or "0" means closed and any other text means open; TotalCoin becomes
        /// collected_star, with 0 when empty.
        /// </summary>
        private static void AssignLevelPageRewards(DBHelper.tblScore tblScore)
        {
            if (tblScore.Language != "")
            {
                if (tblScore.Language == "0")
                    LevelPage.isStarChestOpen = false;
                else
                    LevelPage.isStarChestOpen = true;
            }
            else
                LevelPage.isStarChestOpen = false;

            if (tblScore.Launch != "")
            {
                if (tblScore.Launch == "0")
                    LevelPage.isToonChestOpen = false;
                else
                    LevelPage.isToonChestOpen = true;
            }
            else
                LevelPage.isToonChestOpen = false;

            if (tblScore.TotalCoin != "")
                LevelPage.collected_star = Convert.ToInt32(tblScore.TotalCoin);
            else
                LevelPage.collected_star = 0;

 
        }

        /// <summary>
        /// Shows a native Android dialog from the game loop. It is not cancelable, so the player
        /// has to choose one of the two buttons.
        /// </summary>
        void NewVersionPopUp()
        {
           
            Android.App.AlertDialog.Builder alert = new Android.App.AlertDialog.Builder(Activity1._instance);
            alert.SetTitle("Update Available");
            alert.SetMessage("We recommend you to update the game to the latest version for getting new levels and features.");
            alert.SetPositiveButton("Update Now", (senderAlert, args) => {
                // Builds a market URI from the app's own package name and starts it only if
                // QueryIntentActivities finds an activity that can handle it, so nothing is
                // launched when no store app is present.
                var uri = Android.Net.Uri.Parse("market://details?id=" + Activity1._instance.ApplicationContext.PackageName);

                var intent = new Android.Content.Intent(Android.Content.Intent.ActionView, uri);
                if (Activity1._instance.PackageManager.QueryIntentActivities(intent, 0).Count > 0)
                {
                    Activity1._instance.StartActivity(intent);
                }
           
                     } );

            alert.SetCancelable(false);
            alert.SetNegativeButton("May be later", (senderAlert, args) => {
                // Declining calls Do_full_screen, so the game returns to full-screen mode once the
                // dialog is gone.
                screenManager.Do_full_screen();
             });
            // Android dialogs must be shown on the UI thread, which is not the thread that runs
            // Update.
            screenManager._activiy.RunOnUiThread(() => {
                alert.Show();
            });
            
         }
        /// <summary>
        /// Reads row 3: Language, Launch, Music, Review and Sound map in that order to
        /// is_power_active[0] to [4]; empty or "0" gives false, any other text gives true.
        /// </summary>
        private static void AssignGamePowerStatus(DBHelper.tblScore tblScore)
        {
            if (tblScore.Language != "")
            {
                if (tblScore.Language == "0")
                    GamePlay.Instance.is_power_active[0] = false;
                else
                    GamePlay.Instance.is_power_active[0] = true;
            }
            else
                GamePlay.Instance.is_power_active[0] = false;

            if (tblScore.Launch != "")
            {
                if (tblScore.Launch == "0")
                    GamePlay.Instance.is_power_active[1] = false;
                else
                    GamePlay.Instance.is_power_active[1] = true;
            }
            else
                GamePlay.Instance.is_power_active[1] = false;

            if (tblScore.Music != "")
            {
                if (tblScore.Music == "0")
                    GamePlay.Instance.is_power_active[2] = false;
                else
                    GamePlay.Instance.is_power_active[2] = true;
            }
            else
                GamePlay.Instance.is_power_active[2] = false;

            if (tblScore.Review != "")
            {
                if (tblScore.Review == "0")
                    GamePlay.Instance.is_power_active[3] = false;
                else
                    GamePlay.Instance.is_power_active[3] = true;
            }
            else
                GamePlay.Instance.is_power_active[3] = false;

            if (tblScore.Sound != "")
            {
                if (tblScore.Sound == "0")
                    GamePlay.Instance.is_power_active[4] = false;
                else
                    GamePlay.Instance.is_power_active[4] = true;
            }
            else
                GamePlay.Instance.is_power_active[4] = false;

        }

        /// <summary>
        /// Reads row 1. TotalCoin is parsed without an empty check, so that column must always hold
        /// a number; the other five columns fill _power_count[0] to [4] in order, with 0 when
        /// empty.
        /// </summary>
        private static void AssignToyBlastValues(DBHelper.tblScore tblScore)
        {
            TotalCoins = Convert.ToInt32(tblScore.TotalCoin);
            if (tblScore.Language != "")
            {                
                    _power_count[0] = Convert.ToInt32(tblScore.Language);                
            }
            else
                _power_count[0] = 0;

            if (tblScore.Launch != "")
            {                
                    _power_count[1] =Convert.ToInt32(tblScore.Launch);
            }
            else
                _power_count[1] = 0;

            if (tblScore.Music != "")
            {
                 _power_count[2] = Convert.ToInt32(tblScore.Music);                
            }
            else
                _power_count[2] = 0;

            if (tblScore.Review != "")
            {                
                    _power_count[3] = Convert.ToInt32(tblScore.Review);
            }
            else
                _power_count[3] =0;

            if (tblScore.Sound != "")
            {
                 _power_count[4] = Convert.ToInt32(tblScore.Sound);                
            }
            else
                _power_count[4] = 0;

        }

        /// <summary>
        /// Reads row 2: the first three columns are counts for LevelPage._power_count[0] to [2],
        /// and the next three are on/off flags for is_active_power[0] to [2].
        /// </summary>
        private static void AssignLevelPagePower(DBHelper.tblScore tblScore)
        {
            if (tblScore.Language != "")
            {
                LevelPage.Instance._power_count[0] = Convert.ToInt32(tblScore.Language);
            }
            else
                LevelPage.Instance._power_count[0] = 0;

            if (tblScore.Launch != "")
            {               
                    LevelPage.Instance._power_count[1] = Convert.ToInt32(tblScore.Launch);
            }
            else
                LevelPage.Instance._power_count[1] = 0;

            if (tblScore.Music != "")
            {                
                    LevelPage.Instance._power_count[2] = Convert.ToInt32(tblScore.Music);
            }
            else
                LevelPage.Instance._power_count[2] =0;

            if (tblScore.Review != "")
            {
                if (tblScore.Review == "0")
                    LevelPage.Instance.is_active_power[0] = false;
                else
                    LevelPage.Instance.is_active_power[0] = true;
            }
            else
                LevelPage.Instance.is_active_power[0] = false;

            if (tblScore.Sound != "")
            {
                if (tblScore.Sound == "0")
                    LevelPage.Instance.is_active_power[1] = false;
                else
                    LevelPage.Instance.is_active_power[1] = true;
            }
            else
                LevelPage.Instance.is_active_power[1] = false;

            if (tblScore.TotalCoin != "")
            {
                // Only "0" and "1" are recognized here; any other non-empty text leaves
                // is_active_power[2] with its previous value.
                if (tblScore.TotalCoin == "0")
                    LevelPage.Instance.is_active_power[2] = false;
                else if (tblScore.TotalCoin == "1")
                    LevelPage.Instance.is_active_power[2] = true;

            }
            else
                LevelPage.Instance.is_active_power[2] = false;

            

        }
        void GetTotalScore()
        {
        }
        #endregion
        
        #region Store Level And Total Score
        /// <summary>
        /// Writes the static LevelNumber together with the given coin total under the given ID; an
        /// exception is caught and dropped.
        /// </summary>
        public static void storeLevelAndTotalScore(int ID, int totalCoins)
        {
                try
                {
                    DBHelper.DatabaseHelperClass myDataHelperClass = new DBHelper.DatabaseHelperClass();

                    myDataHelperClass.UpdateMainLevel("" + LevelNumber, ID, "" + totalCoins);

                }
                catch (Exception e)
                {
                }
        }


        /// <summary>
        /// Saves the result of the level just played, using GamePlay.levelNumber minus one as the
        /// array index. A level with zero stored stars is treated as new and gets an inserted row;
        /// otherwise the existing row is updated.
        /// </summary>
        public static void storeCoinForLevel()
        {
                try
                {
                    if (Instance.adventure_starList_[GamePlay.levelNumber - 1] == 0)
                    {
                        Instance.score_list[GamePlay.levelNumber - 1] = GamePlay.levelScore;
                        DBHelper.DatabaseHelperClass myDataHelperClass = new DBHelper.DatabaseHelperClass();

                        myDataHelperClass.Insert(new DBHelper.tblStar("" + GamePlay.levelNumber, Convert.ToString(GamePlay.levelStar), Convert.ToString(GamePlay.levelScore)));
                    }
                    else
                    {
                        // CurrentLevelStars is set only when this run earned more stars than are
                        // stored, e.g. stored 1 and earned 3.
                        if (Instance.adventure_starList_[GamePlay.levelNumber - 1] < GamePlay.levelStar)
                        {
                            LevelPage.CurrentLevelStars = GamePlay.levelStar;
                        }
                        // The in-memory best score only ever rises, while the update call below
                        // passes this run's star and score values as they are.
                        if (Instance.score_list[GamePlay.levelNumber - 1] < GamePlay.levelScore)
                        {
                            Instance.score_list[GamePlay.levelNumber - 1] = GamePlay.levelScore;
                        }
                        DBHelper.DatabaseHelperClass myDataHelperClass = new DBHelper.DatabaseHelperClass();

                        myDataHelperClass.UpdateLevelInfo("" + GamePlay.levelNumber, "" + GamePlay.levelStar, "" + GamePlay.levelScore);
                    }

                }
                catch (Exception e)
                {
                }
        }
        #endregion

        #region setting

        public void drawSetting()
        {
        }


        #endregion

        #region Reset
        public static void ResetGame()
        {
        }
        #endregion
    }
}
