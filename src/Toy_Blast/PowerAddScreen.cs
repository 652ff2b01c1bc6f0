/*
 * PowerAddScreen is a popup that sells three uses of one of eight powers for coins. ReInitialize
 * reads _selected_power and fills in the title, the description and the layout offsets that Draw
 * uses, so it has to run after _selected_power changes. Draw shows a dimmed backdrop, the popup,
 * the icon, the description, a Cancel button, a price button and the coin total. Update turns taps
 * into Cancel or a purchase. Powers 0 to 4 are counted in MainPage._power_count and powers 5 to 7
 * in LevelPage.Instance._power_count at index minus 5.
 */
namespace Toy_Blast
{
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.Input.Touch;
    using System;
    using Toy_Blast.Code_Files;
    using Shared;

    internal class PowerAddScreen : GameScreen
    {
        /// <summary>
        /// Range 0 to 7; it indexes _power_rate and the title table in ReInitialize.
        /// </summary>
        public int _selected_power;
        private static PowerAddScreen _instance;
        private Texture2D pop_up;
        /// <summary>
        /// Price per power, indexed by _selected_power; for example, power 6 (Bomb) costs 200 coins
        /// and power 3 costs 400.
        /// </summary>
        private int[] _power_rate = new int[] { 100, 200, 300, 400, 400, 100, 200, 300 };
        private string power_title;
        private string _power_description;
        /// <summary>
        /// Extra vertical shift for the description block; descriptions split over two lines use
        /// -10 to lift the block.
        /// </summary>
        private float ygap_power_description;
        /// <summary>
        /// Small vertical nudge for the icon position, added to 350.
        /// </summary>
        private int power_gap;

        public PowerAddScreen()
        {
            base.isBottomAddAvailable = true;
            base.myGestureType = GestureType.Tap;
        }

        /// <summary>
        /// Writes the new count and the current TotalCoins through DBHelper. Exceptions are
        /// swallowed, so if the write fails the coins and counts in memory are still changed.
        /// </summary>
        private void UpdateDatabaseInfo(int power, int updatedValue)
        {
            try
            {
                DBHelper.DatabaseHelperClass helper = new DBHelper.DatabaseHelperClass();
                helper.UpdatePowerInfo(power, 2, updatedValue.ToString(), MainPage.TotalCoins.ToString());
            }
            catch
            {
            }
        }

        /// <summary>
        /// Builds a dialog that cannot be cancelled and whose Ok button closes the popup through
        /// OnNoClick. Show is posted with RunOnUiThread, because Android dialogs must be shown from
        /// the UI thread.
        /// </summary>
        private void ShowMessage()
        {
            Android.App.AlertDialog.Builder builder = new Android.App.AlertDialog.Builder(Activity1._instance);
            builder.SetTitle("Not Enough Coins");
            builder.SetMessage("Earn Free coins by watching advertisement videos by clicking Free Coins gift box.");
            builder.SetPositiveButton("Ok", delegate (object senderAlert, Android.Content.DialogClickEventArgs args)
            {
                this.OnNoClick();
            });
            builder.SetCancelable(false);
            // The activity is cast to IDialogInterfaceOnCancelListener; the cast throws if the
            // activity does not implement that interface.
            builder.SetOnCancelListener((Android.Content.IDialogInterfaceOnCancelListener)base.screenManager._activiy);
            base.screenManager._activiy.RunOnUiThread((Action)delegate {
                builder.Show();
            });
        }

        /// <summary>
        /// Closes this popup and then asks the screen manager for full screen.
        /// </summary>
        private void OnNoClick()
        {
            base.screenManager.swapScreen();
            base.screenManager.Do_full_screen();
        }

        private void OnYesClick()
        {
            base.screenManager.swapScreen();
            base.screenManager.setCurrentScreen(Toy_Blast.Code_Files.BuyCoinsScreen.Instance, true);
        }

        public override void Draw(GameTime gameTime)
        {
            string[] strArray;
            float[] icon_scales;
            // Darkens the whole screen with 70% black behind the popup.
            base.spriteBatch.Draw(base.screenManager.blank, Rectangle(0, 0, Device_Width, Device_Height), Color.Black * 0.7f);
            // Reuses the GameSummary image as the popup panel, centred on the screen.
            this.pop_up = GameSummary.Instance.gameSummaryImage;
            base.spriteBatch.Draw(this.pop_up, Vector2(Device_Width / 2, Device_Height / 2), null, Color.White, 0f, Vector2(this.pop_up.Width / 2, this.pop_up.Height / 2), 1f, SpriteEffects.None, 0f);
            // Every caption is drawn twice: a half-transparent black copy shifted 1 px left and 1
            // px down as a shadow, then the coloured copy. The centring x is (Device_Width − scale
            // × measured width) / 2; on a 480-wide device a 300 px string at scale 0.55 gives (480
            // − 165) / 2 = 157.5.
            base.spriteBatch.DrawString(gameFont, "BUY POWER", Vector2(((Device_Width - (0.55f * gameFont.MeasureString("BUY POWER").X)) / 2f) - 1f, 149f), Color.Black * 0.5f, 0f, Vector2(0f, 0f), 0.55f, SpriteEffects.None, 0f);
            base.spriteBatch.DrawString(gameFont, "BUY POWER", Vector2((Device_Width - (0.55f * gameFont.MeasureString("BUY POWER").X)) / 2f, 148f), Color.White, 0f, Vector2(0f, 0f), 0.55f, SpriteEffects.None, 0f);
            base.spriteBatch.DrawString(gameFont, this.power_title, Vector2(((Device_Width - (0.8f * gameFont.MeasureString(this.power_title).X)) / 2f) - 1f, 243f), Color.Black * 0.5f, 0f, Vector2(0f, 0f), 0.8f, SpriteEffects.None, 0f);
            base.spriteBatch.DrawString(gameFont, this.power_title, Vector2((Device_Width - (0.8f * gameFont.MeasureString(this.power_title).X)) / 2f, 242f), Color.Yellow, 0f, Vector2(0f, 0f), 0.8f, SpriteEffects.None, 0f);
            this.pop_up = GamePlay.Instance.game_assets;
            base.spriteBatch.Draw(this.pop_up, Vector2(Device_Width / 2, 360f), GamePlay._sprites["assets_1"]._source, Color.White, 0f, GamePlay._sprites["assets_1"].center, 1f, SpriteEffects.None, 0f);
            // Powers 0 to 4 use sheet sprites "assets_14" to "assets_18" scaled by 1.7; for
            // example, power 2 draws "assets_16" at 0.34 × 1.7 = 0.578. Powers 5 to 7 use named
            // game-element sprites.
            if (this._selected_power < 5)
            {
                icon_scales = new float[] { 0.38f, 0.35f, 0.34f, 0.3f, 0.35f };
                base.spriteBatch.Draw(GamePlay.Instance.game_assets, Vector2((Device_Width / 2) - 30, (350 + this.power_gap) + 20), GamePlay._sprites["assets_" + (14 + this._selected_power)]._source, Color.White, 0f, GamePlay._sprites["assets_" + (14 + this._selected_power)].center, icon_scales[this._selected_power] * 1.7f, SpriteEffects.None, 0f);
            }
            else
            {
                icon_scales = new float[] { 0.9f, 0.8f, 0.45f };
                strArray = new string[] { "Rotor", "Bomb", "Collect_Color_Blast" };
                base.spriteBatch.Draw(GamePlay.Instance.game_elements, Vector2((Device_Width / 2) - 30, (350 + this.power_gap) + 20), GamePlay._sprites[strArray[this._selected_power - 5]]._source, Color.White, GamePlay._sprites[strArray[this._selected_power - 5]].angle, GamePlay._sprites[strArray[this._selected_power - 5]].center, icon_scales[this._selected_power - 5], SpriteEffects.None, 0f);
            }
            // "X 3" matches the three uses that a purchase adds in Update.
            base.spriteBatch.DrawString(gameFont, "X 3", Vector2(269f, 346f), Color.Black * 0.5f, 0f, Vector2(0f, 0f), 0.75f, SpriteEffects.None, 0f);
            base.spriteBatch.DrawString(gameFont, "X 3", Vector2(270f, 345f), Color.Yellow, 0f, Vector2(0f, 0f), 0.75f, SpriteEffects.None, 0f);
            // '#' marks line breaks. Each line is centred, and lines are 28 px (0x1c) apart; the
            // second line of the Row Cleaner text lands at 435 + 28 − 10 + 20 = 473.
            strArray = this._power_description.Split(new char[] { '#' });
            for (int i = 0; i < strArray.Length; i++)
            {
                base.spriteBatch.DrawString(gameFont, strArray[i], Vector2(((Device_Width - (0.5f * gameFont.MeasureString(strArray[i]).X)) / 2f) - 1f, (((435 + (i * 0x1c)) + this.ygap_power_description) + 20f) + 1f), Color.Black * 0.5f, 0f, Vector2(0f, 0f), 0.5f, SpriteEffects.None, 0f);
                base.spriteBatch.DrawString(gameFont, strArray[i], Vector2((Device_Width - (0.5f * gameFont.MeasureString(strArray[i]).X)) / 2f, ((435 + (i * 0x1c)) + this.ygap_power_description) + 20f), Color.White, 0f, Vector2(0f, 0f), 0.5f, SpriteEffects.None, 0f);
            }
            // Button 0 is Cancel and button 1 shows the price. Their rectangles start at x = 84 +
            // j × 170 and y = 550 and are 135 × 50, which matches the portrait hit areas in
            // Update.
            string[] button_labels = new string[] { "Cancel", this._power_rate[this._selected_power].ToString() };
            float[] label_y_offsets = new float[] { 3f, 1f };
            for (int j = 0; j < 2; j++)
            {
                base.spriteBatch.Draw(GamePlay.Instance.game_assets, Rectangle(0x54 + (j * 170), 550, 0x87, 50), GamePlay._sprites["assets_2"]._source, Color.White);
                // Label scale is 0.375 for Cancel and 0.475 for the price.
                base.spriteBatch.DrawString(gameFont, button_labels[j], Vector2((0x58 + (j * 180)) + 0x27, (540f + label_y_offsets[j]) + 21f), Color.Black * 0.5f, 0f, Vector2(0f, 0f), 0.375f + (j * 0.1f), SpriteEffects.None, 0f);
                base.spriteBatch.DrawString(gameFont, button_labels[j], Vector2((0x58 + (j * 180)) + 40, (540f + label_y_offsets[j]) + 20f), ColorUpdate(0xff, 0xf7, 0xd6, 0xff), 0f, Vector2(0f, 0f), 0.375f + (j * 0.1f), SpriteEffects.None, 0f);
            }
            // Coin counter in the top-left corner, drawn on the same "assets_2" button sprite.
            base.spriteBatch.Draw(GamePlay.Instance.game_assets, Vector2(10f, 10f), GamePlay._sprites["assets_2"]._source, Color.White);
            base.spriteBatch.DrawString(gameFont, MainPage.TotalCoins.ToString(), Vector2(84f, 25f), Color.Brown * 0.5f, 0f, Vector2(0f, 0f), 0.75f, SpriteEffects.None, 0f);
            base.spriteBatch.DrawString(gameFont, MainPage.TotalCoins.ToString(), Vector2(85f, 24f), ColorUpdate(0xff, 0xf7, 0xd6, 0xff), 0f, Vector2(0f, 0f), 0.75f, SpriteEffects.None, 0f);
            base.Draw(gameTime);
        }

        public override void Initialize()
        {
            base.Initialize();
        }

        public override void LoadContent()
        {
        }

        public override void ReInitialize()
        {
            // A _selected_power outside 0 to 7 throws IndexOutOfRangeException here, before the
            // switch runs.
            string[] titles = new string[] { "Hammer Tool", "Row Cleaner", "Column Cleaner", "Color Crystal", "Color Changer", "Rocket", "Bomb", "Disco Ball" };
            this.power_title = titles[this._selected_power];
            // Cleared first; each case then sets the text, the description shift and the icon
            // shift for its power.
            this._power_description = "";
            switch (_selected_power)
            {
                case 0:
                    this._power_description = "Removes a single item.";
                    this.ygap_power_description = 0f;
                    this.power_gap = -8;
                    break;
                case 1:
                    this._power_description = "Removes all items in#a row.";
                    this.ygap_power_description = -10f;
                    this.power_gap = -6;
                    break;
                case 2:
                    this._power_description = "Removes all items in#a column.";
                    this.ygap_power_description = -10f;
                    this.power_gap = -9;
                    break;
                case 3:
                    this._power_description = "Removes all items of#same color.";
                    this.ygap_power_description = -10f;
                    this.power_gap = -5;
                    break;
                case 4:
                    this._power_description = "Changes color of a cube.";
                    this.ygap_power_description = 0f;
                    this.power_gap = -8;
                    break;
                case 5:
                    this._power_description = "Place a rocket at a random#place on the board";
                    this.ygap_power_description = 0f;
                    this.power_gap = -8;
                    break;
                case 6:
                    this._power_description = "Place a bomb at a random#place on the board.";
                    this.ygap_power_description = 0f;
                    this.power_gap = -8;
                    break;
                case 7:
                    // Three lines with no shift put the last line at 435 + 56 + 20 = 511.
                    this._power_description = "Place a disco ball#at a random place#on the board.";
                    this.ygap_power_description = 0f;
                    this.power_gap = -8;
                    break;
                default:
                    break;
            }
            base.ReInitialize();
        }

        public override void Update(GameTime gameTime)
        {
            // Reads every pending gesture this frame; only taps are acted on.
            while (TouchPanel.IsGestureAvailable)
            {
                base.gesture = TouchPanel.ReadGesture();
                if (base.gesture.GestureType == GestureType.Tap)
                {
                    int x;
                    int y;
                    // The origin of the hit areas depends on orientation: (160, 380) in landscape
                    // and (0, 550) in portrait, where portrait matches the button rectangles in
                    // Draw.
                    if (base.screenManager.screen_orientation == ScreenManager.Orientation.Landscape)
                    {
                        x = 160;
                        y = 380;
                    }
                    else
                    {
                        x = 0;
                        y = 550;
                    }
                    for (int i = 0; i < 2; i++)
                    {
                        // In portrait the price button is hit at x 254 to 389 and y 550 to 600.
                        if (base.screenManager.checkPoints(Rectangle(x + (0x54 + (i * 170)), y, 0x87, 50)))
                        {
                            switch (i)
                            {
                                case 0:
                                    // Cancel closes the popup and spends nothing.
                                    base.screenManager.swapScreen();
                                    break;

                                case 1:
                                    // Equal is enough: with 400 coins, Color Crystal (price 400)
                                    // can be bought, leaving 0.
                                    if (MainPage.TotalCoins >= this._power_rate[this._selected_power])
                                    {
                                        if (this._selected_power < 5)
                                        {
                                            // Powers 0 to 4 store the new count together with the
                                            // remaining coins in one database write.
                                            MainPage._power_count[this._selected_power] += 3;
                                            MainPage.TotalCoins -= this._power_rate[this._selected_power];
                                            this.UpdateDatabaseInfo(this._selected_power, MainPage._power_count[this._selected_power]);
                                        }
                                        else
                                        {
                                            // Powers 5 to 7 use the LevelPage count at index minus
                                            // 5. Buying Bomb (6) adds 3 to slot 1 and takes 200
                                            // coins; the count and the coins are then saved in two
                                            // separate writes.
                                            LevelPage.Instance._power_count[this._selected_power - 5] += 3;
                                            MainPage.TotalCoins -= this._power_rate[this._selected_power];
                                            MainPage.UpdateDatabaseInfo(this._selected_power - 5, LevelPage.Instance._power_count[this._selected_power - 5], 3, 0);
                                            UpdateDatabaseInfo(5, MainPage.TotalCoins);
                                        }
                                        // The popup closes only after a purchase. When coins are
                                        // short, it stays open until the dialog's Ok button calls
                                        // OnNoClick.
                                        base.screenManager.swapScreen();
                                    }
                                    else
                                    {
                                        this.ShowMessage();
                                    }
                                    break;
                            }
                        }
                    }
                }
            }
            base.Update(gameTime);
        }

        /// <summary>
        /// Created on first access and shared afterwards, so _selected_power and the text keep
        /// their values between openings until they are set again.
        /// </summary>
        public static PowerAddScreen Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new PowerAddScreen();
                }
                return _instance;
            }
        }


    }
}
