/*
 * Shows a coin-shop overlay. Draw paints a dimmed backdrop, a title, a close button and one row
 * per offer. Update checks taps against those same screen positions and either swaps screens
 * (close) or requests a purchase through screenManager._ads. The product ids used in Update and
 * the label and price arrays used in Draw are matched only by array index. The last entry, ad
 * removal, is hidden and cannot be bought while Shared.AdManager.is_enable_ads is false. One
 * shared screen object is created on demand through Instance.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;
using System.Runtime;
using MonoGame.Extended.BitmapFonts;

namespace Toy_Blast.Code_Files
{
    class BuyCoinsScreen : Shared.GameScreen
    {
        private BitmapFont shop_font;
        static BuyCoinsScreen _instance;
        /// <summary>
        /// Purchase ids, indexed like the coins and prices arrays in Draw and like the row
        /// positions 113 + i*85. Reordering or resizing one of these arrays without the others
        /// makes a tapped row request a different product than the one it shows. The final entry
        /// gets special handling in both Update and Draw.
        /// </summary>
        String[] product_ids = { "400_coins","1000_coins", "2500_coins", "5500_coins_remove_ads", "12000_coins_remove_ads", "25000_coins_remove_ads", "60000_coins_remove_ads", "remove_ads" };
        /// <summary>
        /// Creates the screen on the first access and returns that same object on every later
        /// access.
        /// </summary>
        public static BuyCoinsScreen Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new BuyCoinsScreen();
                return _instance;
            }
        }
        public BuyCoinsScreen()
        {
            // Update acts only on taps.
            myGestureType = GestureType.Tap;
        }
        public override void ReInitialize()
        {
            base.ReInitialize();
        }
        public override void LoadContent()
        {
            // Loads the shop font before base.LoadContent runs. Draw uses this font for the "$"
            // sign and the price text.
            shop_font = LoadAsset<BitmapFont>("shop");
            base.LoadContent();
        }
        public override void Update(GameTime gameTime)
        {
            // Reads every queued gesture each frame, so several taps made between frames are all
            // seen. Gestures other than taps are read and dropped.
            while (TouchPanel.IsGestureAvailable)
            {
                gesture = TouchPanel.ReadGesture();
                if (gesture.GestureType == GestureType.Tap)
                {
                    // Close-button hit test at the same (400,23) position and level_page_18 sprite
                    // size that Draw uses for the button. On a hit, the break stops reading
                    // gestures for this frame, and any remaining ones stay queued in the
                    // TouchPanel.
                    if (screenManager.checkPoints(new Vector2(400,23), GamePlay._sprites["level_page_18"]._source.Width, GamePlay._sprites["level_page_18"]._source.Height))
                    {
                        screenManager.swapScreen();
                        break;
                    }
                    for(int i = 0; i < product_ids.Length; ++i)
                    {
                        // Row i's buy button sits at y = 113 + i*85, the same spot Draw paints it;
                        // for example, row 2 is at 283. The break after a match means one tap
                        // triggers at most one purchase.
                        if (screenManager.checkPoints(new Vector2(305, 113 +i*85), GamePlay._sprites["level_page_20"]._source.Width, GamePlay._sprites["level_page_20"]._source.Height))
                        {
                            // The last row is the ad-removal product. A tap on it starts a
                            // purchase only while ads are enabled, which matches Draw hiding that
                            // row otherwise.
                            if (i == product_ids.Length - 1)
                            { 
                                if (Shared.AdManager.is_enable_ads)
                                {
                                    screenManager._ads.PurchaseItemAsync(product_ids[i]);
                                }
                                break;
                            }
                            
                                screenManager._ads.PurchaseItemAsync(product_ids[i]);
                            
                            break;
                        }
                    }
                }
            }
            base.Update(gameTime);
        }
        private void ReturnFromStoreCallback(string productId, string receipt, bool iserror)
        {
        }

        public override void Draw(GameTime gameTime)
        {
            // Two translucent black layers: one over the whole screen, then a second over the top
            // 100 pixels, which makes the header band darker.
            spriteBatch.Draw(screenManager.blank, new Rectangle(0, 0, Device_Width, Device_Height), Color.Black * 0.7f);
            spriteBatch.Draw(screenManager.blank, new Rectangle(0, 0, Device_Width, 100), Color.Black * 0.7f);
            spriteBatch.Draw(Shared.LevelPage.Instance.level_asset, new Vector2((Device_Width - GamePlay._sprites["level_page_11"]._source.Width) / 2, 30), GamePlay._sprites["level_page_11"]._source, Color.White);
            spriteBatch.Draw(Shared.LevelPage.Instance.level_asset, new Vector2(400, 23), GamePlay._sprites["level_page_18"]._source, Color.White);
            String[] coins = { "400", "1000", "2500", "5500", "12000", "25000", "60000", "Remove Ads" };
            String[] prices = { "0.99", "1.99", "3.99", "7.99", "14.99", "29.99", "59.99", "1.99" };
            for (int i=0;i < coins.Length;++i)
            {
                // Ad-removal row, drawn only while ads are enabled. It uses the level_page_21
                // background instead of level_page_19, and its label is offset from x 110 instead
                // of 125.
                if (i == coins.Length - 1)
                {
                    if (Shared.AdManager.is_enable_ads)
                    {
                        spriteBatch.Draw(Shared.LevelPage.Instance.level_asset, new Vector2((Device_Width - GamePlay._sprites["level_page_21"]._source.Width) / 2, 105 + i * 85), GamePlay._sprites["level_page_21"]._source, Color.White);
                        spriteBatch.DrawString(gameFont, coins[i], new Vector2(110 + 0.5f * (100 - gameFont.MeasureString(coins[i]).X)/2, 130 + i * 85), ColorUpdate(133, 88, 65), 0f, new Vector2(0, 0), 0.5f, SpriteEffects.None, 0);
                        
                        spriteBatch.Draw(Shared.LevelPage.Instance.level_asset, new Vector2(305, 113 + i * 85), GamePlay._sprites["level_page_20"]._source, Color.White);
                        // Price centring: the number starts at 315 + (button width - 0.55 * price
                        // width) / 2, and "$" starts 23 pixels to its left. For example, a
                        // 100-pixel button with a 40-pixel price string gives 315 + (100 - 22) / 2
                        // = 354.
                        spriteBatch.DrawString(shop_font, "$", new Vector2(292 + (GamePlay._sprites["level_page_20"]._source.Width - 0.55f * shop_font.MeasureString(prices[i]).Width) / 2, 128 + i * 85), Color.White, 0f, new Vector2(0, 0), 0.55f, SpriteEffects.None, 0f);
                        spriteBatch.DrawString(shop_font, prices[i], new Vector2(315 + (GamePlay._sprites["level_page_20"]._source.Width - 0.55f * shop_font.MeasureString(prices[i]).Width) / 2, 128 + i * 85), Color.White, 0f, new Vector2(0, 0), 0.55f, SpriteEffects.None, 0);
                    }
                }
                else
                {
                    spriteBatch.Draw(Shared.LevelPage.Instance.level_asset, new Vector2((Device_Width - GamePlay._sprites["level_page_19"]._source.Width) / 2, 105 + i * 85), GamePlay._sprites["level_page_19"]._source, Color.White);
                    // Rows 3 to 6 are the bundles whose ids end in _remove_ads. They get the
                    // level_page_22 overlay, but only while ads are enabled.
                    if (i > 2)
                    {
                        if (Shared.AdManager.is_enable_ads)
                        {
                            spriteBatch.Draw(Shared.LevelPage.Instance.level_asset, new Vector2(228, 117 + i * 85), GamePlay._sprites["level_page_22"]._source, Color.White);
                        }
                    }
                    // Centres the label, drawn at half scale, within a 100-pixel slot starting at
                    // x 125. For example, a 60-pixel-wide string is drawn at 125 + 0.5 * 40 / 2 =
                    // 135.
                    spriteBatch.DrawString(gameFont, coins[i], new Vector2(125 + 0.5f * (100 - gameFont.MeasureString(coins[i]).X) / 2, 130 + i * 85), ColorUpdate(133, 88, 65), 0f, new Vector2(0, 0), 0.5f, SpriteEffects.None, 0);
                    spriteBatch.Draw(Shared.LevelPage.Instance.level_asset, new Vector2(305, 113 + i * 85), GamePlay._sprites["level_page_20"]._source, Color.White);
                    spriteBatch.DrawString(shop_font, "$", new Vector2(292 + (GamePlay._sprites["level_page_20"]._source.Width - 0.55f * shop_font.MeasureString(prices[i]).Width) / 2, 128 + i * 85), Color.White, 0f, new Vector2(0, 0), 0.55f, SpriteEffects.None, 0f);
                    spriteBatch.DrawString(shop_font, prices[i], new Vector2(315 + (GamePlay._sprites["level_page_20"]._source.Width - 0.55f * shop_font.MeasureString(prices[i]).Width) / 2, 128 + i * 85), Color.White, 0f, new Vector2(0, 0), 0.55f, SpriteEffects.None, 0);
                }
            }
            base.Draw(gameTime);
        }
    }
}
