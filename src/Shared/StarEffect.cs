/*
 * Animates one reward star. After a frame delay it grows to a target scale, then plays a numbered
 * sound, spawns a burst and starts a background copy animating. The caller constructs the star,
 * calls Reset and Start, then calls Movement once per frame and Draw to render. Shrink and Evolve
 * tween the star's scale on the screen manager's tween manager. The star and its background share
 * the texture LevelPage.star[0] and the same position.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Toy_Blast;
using Microsoft.Xna.Framework.Input.Touch;
using MonoGame.Framework;
using TweenAccesors;
using TweenEngine;


namespace Shared
{
    class StarEffect : StaticThing
    {
        /// <summary>
        /// Static, so it counts across all stars: the first star to finish plays achieve_star1, the
        /// next achieve_star2, and so on until Reset sets it back to 0.
        /// </summary>
        static int sound_num = 0;

        /// <summary>
        /// Set once the star reaches its final scale; from then on Draw adds the background and the
        /// burst.
        /// </summary>
        bool isAnimation;

        /// <summary>
        /// Counts Movement calls since Start; reaching maxDelay starts the grow.
        /// </summary>
        int delay = 0;

        private TweenTexture2D _star;

        private TweenTexture2D _backAnimation;

        private int maxDelay;

        private bool isUpdate;

        private int _starNum;

        Vector2 _FinalScale;

        public BurstAnimation bursts;

        float extra_rotation;

        public StarEffect(Vector2 inInitial, float rotation, int _delay, Vector2 _finalScale, int _starNumber)
        {
            maxDelay = _delay;

            extra_rotation = rotation;

            _FinalScale = _finalScale;

            // Starts at scale 0, so nothing is visible until it grows.
            _star = new TweenTexture2D(LevelPage.star[0], inInitial, Vector2(0, 0), 0.0f, Color.White);

            // Background copy placed at the star's position, with the final scale already applied.
            _backAnimation = new TweenTexture2D(LevelPage.star[0], _star.getPosition(), _FinalScale, 0.0f, Color.White);

            isUpdate = false;

            _starNum = _starNumber;
        }

        public void Reset()
        {
            sound_num = 0;

            isAnimation = false;

            isUpdate = false;

            delay = 0;

            // Resets both layers: the star to scale 0, and the background to _FinalScale with
            // transparency 0.
            _star.setScale(0.0f, 0.0f);

            _backAnimation.setScale(_FinalScale.X, _FinalScale.Y);

            _backAnimation.setTransparency(0f);
        }

        public Vector2 getScale()
        {
            return _star.getScale();
        }

        public void Start()
        {
            isUpdate = true;
        }

        public void Shrink(ScreenManager _screenManager)
        {
            // Linear 0.5-second tween of the star's scale to 0; Evolve does the same toward 0.53.
            Tween.to(_star, (int)STWeenParam.SCALE, 0.5f).target(0.0f, 0.0f).ease(TweenEquations.easeNone).Delay(0.0f).start(_screenManager.tweenManager);
        }

        public void Evolve(ScreenManager _screenManager)
        {
            Tween.to(_star, (int)STWeenParam.SCALE, 0.5f).target(0.53f, 0.53f).ease(TweenEquations.easeNone).Delay(0.0f).start(_screenManager.tweenManager);
        }

        public void Movement()
        {
            if (isUpdate)
            {
                if (isAnimation)
                {
                    bursts.Update();
                }
                else
                {
                    if (delay < maxDelay)
                    {
                        delay++;
                        // UpdateStar gets the star and _FinalScale only on the frame where delay
                        // reaches maxDelay; with a maxDelay of 0 this branch never runs.
                        if (delay == maxDelay)
                        {
                            ScreenManager._instance.UpdateStar(_star, _FinalScale);
                        }
                    }
                    else
                    {
                        // Exact Vector2 equality: the star must land precisely on _FinalScale for
                        // the burst to start.
                        if (_star.getScale() == _FinalScale)
                        {
                            delay = 0;
                            isAnimation = true;
                            // The background is handed to UpdateStar with scale 2.5 and true.
                            ScreenManager._instance.UpdateStar(_backAnimation, Vector2(2.5f, 2.5f), true);

                            // Each star gets its own burst at its position, built from these fixed
                            // arguments.
                            bursts = new BurstAnimation(_star.getPosition(), Color.White, 50, 1, 0.005f, 17);

                            sound_num++;
                            AudioManager.PlaySound("achieve_star" + sound_num);
                        }
                    }
                }
            }
        }

        public void Draw(SpriteBatch spriteBatch, Vector2 _extra)
        {
            if (isAnimation)
            {
                // The background and burst are drawn first so the star stays on top. Both layers
                // use the star image's center as origin and add extra_rotation, converted from
                // degrees.
                spriteBatch.Draw(_backAnimation._image, _backAnimation.getPosition() + _extra, null, _backAnimation.getColor(), _backAnimation.getRotation() + MathHelper.ToRadians(extra_rotation),
                             Vector2(_star._image.Width / 2, _star._image.Height / 2), _backAnimation.getScale(), SpriteEffects.None, 0f);
                if (bursts != null)
                {
                    bursts.Draw(spriteBatch, _extra);
                }
            }
            spriteBatch.Draw(_star._image, _star.getPosition() + _extra, null, _star.getColor(), _star.getRotation() + MathHelper.ToRadians(extra_rotation),
                             Vector2(_star._image.Width / 2, _star._image.Height / 2), _star.getScale(), SpriteEffects.None, 0f);
        }
    }
}
