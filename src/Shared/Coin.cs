/*
 * Flies a batch of coin sprites from the screen centre to a fixed corner spot and counts them into
 * a running total as they land. Initialize picks the landing spot and whether the coin box is
 * shown, sets the starting count, creates the sprites and starts one tween per coin on the screen
 * manager's tween manager. Update runs each frame after that and removes each coin that has
 * reached the landing spot. Draw shows the box, the count and the coins still in flight, and draws
 * nothing once every coin has landed.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Collections.Generic;
using Toy_Blast;
using TweenAccesors;
using TweenEngine;

namespace Shared
{   
    public class Coin : StaticThing
    {
        /// <summary>
        /// Coins still in flight; Update removes each one as it lands, so an empty list means the
        /// animation is over.
        /// </summary>
        public List<TweenTexture2D> _coins = new List<TweenTexture2D>();

       /// <summary>
       /// The number shown in the coin box, which climbs by one for each coin that lands.
       /// </summary>
       public int coinCount;

        float rotate;
        bool show_coin_box;

        Vector2 final;

        public Coin()
        {
        }
        public void Initialize(int number_of_coins, ScreenManager screenManager)
        {
            show_coin_box = true;

            // On the level page the coin box is hidden and the coins fly to a different spot.
            if (ScreenManager.updateableGameScreen == LevelPage.Instance)
            {
                show_coin_box = false;
            }

            // The count starts below the total by the number of coins in flight and reaches
            // MainPage.TotalCoins when the last one lands; with a total of 120 and 5 coins it
            // starts at 115.
            coinCount = MainPage.TotalCoins - number_of_coins;

            if (show_coin_box)
            {
                final = Vector2(47, 44); 
            }
            else
            {
                final = Vector2(280, 40);
            }

            _coins.Clear();

            // Each coin starts at the centre of the device at 0.85 scale, using the "assets_3"
            // sprite.
            for (int i = 0; i < number_of_coins; i++)
            {
                _coins.Add(new TweenTexture2D(GamePlay.Instance.game_assets, Vector2(screenManager.device_width / 2, screenManager.device_height / 2), Vector2(0.85f, 0.85f), 0f, Microsoft.Xna.Framework.Color.White, "assets_3"));
            }

            // Each coin starts 0.2 s after the one before, so with 5 coins the last starts at 0.8
            // s and lands at 2.3 s, since the move lasts 1.5 s.
            float _delay = 0f;

            for (int i = 0; i < _coins.Count; i++)
            {
                // The scale grows to 1.2 over 0.5 s and then shrinks to 0.8 over 1.0 s, while the
                // move to the landing spot runs alongside it over the same 1.5 s with an
                // ease-in-back curve.
                Timeline.createParallel()
                        .beginParallel()
                            .beginSequence()
                                .push(Tween.to(_coins[i], (int)AccessorType.SCALE_XY, 0.5f).target(1.2f, 1.2f).ease(TweenEquations.easeNone))
                                .push(Tween.to(_coins[i], (int)AccessorType.SCALE_XY, 1.0f).target(0.8f, 0.8f).ease(TweenEquations.easeNone))
                            .end()
                            .push(Tween.to(_coins[i], (int)AccessorType.XY, 1.5f).target(final.X, final.Y).ease(TweenEquations.easeInBack))
                        .end()
                        .Delay(_delay)
                .start(screenManager.tweenManager);

                _delay += 0.2f;
            }
        }
        public void Update(ScreenManager screenManager)
        {
            if (_coins.Count > 0)
            {
                for (int i = 0; i < _coins.Count; i++)
                {
                    // A coin counts as landed only when its position equals the landing spot
                    // exactly, which the tween reaches at its end.
                    if (_coins[i].getPosition() == final)
                    {
                        GameSummary.Instance._coin_sound.PlaySound();

                        coinCount++;
                        // Any tween still running on the coin is stopped before the coin is
                        // dropped from the list.
                        screenManager.tweenManager.killTarget(_coins[i]);
                        _coins.RemoveAt(i);
                        // Stepping back keeps the loop from skipping the coin that moved into the
                        // removed slot.
                        i -= 1;
                    }
                }

                // The wrap keeps the angle between 0 and 359.
                rotate++;
                rotate %= 360;
            }
        }
        public void Draw(SpriteBatch spriteBatch, SpriteFont Bitmap_Font, ScreenManager screenManager)
        {

            if( _coins.Count > 0)
            {
                if (show_coin_box)
                {
                    spriteBatch.Draw(GamePlay.Instance.game_assets, Vector2(10, 10), GamePlay._sprites["assets_2"]._source, Microsoft.Xna.Framework.Color.White);
                    // The count is drawn twice: first a faint brown copy offset one pixel left and
                    // down as a shadow, then the light-coloured number on top.
                    spriteBatch.DrawString(Bitmap_Font, "" + coinCount, Vector2(84, 25), Microsoft.Xna.Framework.Color.Brown * 0.5f, 0f, new Vector2(0f, 0f), 0.75f, SpriteEffects.None, 0f);
                    spriteBatch.DrawString(Bitmap_Font, "" + coinCount, Vector2(85, 24), GamePlay.Instance.ColorUpdate( 255, 247, 214, 255), 0f, new Vector2(0f, 0f), 0.75f, SpriteEffects.None, 0f);
                }

                for (int i = 0; i < _coins.Count; i++)
                {
                    spriteBatch.Draw(_coins[i]._image,
                                     _coins[i].getPosition(),  
                                     _coins[i].getSource(),
                                     _coins[i].getColor(),
                                     0,
                                     _coins[i].getCenter(),
                                     _coins[i].getScale(),
                                     SpriteEffects.None,
                                     0);
                }           
            }
        }
    }
}
