/*
 * Animates one star through several phases. It appears after a delay, shrinks from double size to
 * its final scale, plays a sound and spawns a particle effect, then holds before going idle.
 * Movement advances this state machine one step per call using the is_update and is_animation
 * flags and the anim_delay and indexAnimation counters. Draw renders nothing until the delay has
 * passed, and Reset rearms the same object for reuse.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;


namespace Shared
{
    class Star : StaticThing
    {
        public Vector2 current;
        public float scaling;
        public bool canBeNull;
        bool is_animation;
        float final_Scale;
        /// <summary>
        /// Holds the delay length during the wait phase, then is reused as the step counter of the
        /// hold phase.
        /// </summary>
        int indexAnimation;
        float angle;
        int anim_delay;
        bool is_update;
        bool isdraw;
        int _soundNumber;
        public MonoParticleEffect star_effect;

        public Star(Vector2 inInitial, float scale, float _rotation, int max_delay)
        {
            this.current = Vector2(inInitial.X, inInitial.Y);
            
            this.final_Scale = scale;
            this.angle = _rotation;
            is_update = false;
            is_animation = true;
            isdraw = false;
            indexAnimation = max_delay;
            scaling = 2f;
        }

        /// <summary>
        /// Also sets the sound number and clears any earlier particle effect, both of which the
        /// constructor leaves at their defaults.
        /// </summary>
        public void Reset(int max_delay, int starNumber)
        {
          
            is_update = false;
            is_animation = true;
            isdraw = false;
            indexAnimation = max_delay;
            scaling = 2f;
            anim_delay = 0;
            _soundNumber = starNumber;
            star_effect = null;
        }
        public void SetPosition(float x, float y)
        {
            current.X = x;
            current.Y = y;
        }

        public void Movement(GameTime gametime)
        {
            if (is_update)
            {
                if (is_animation)
                {
                    // Hold phase: indexAnimation advances every second call from 1 to 12, and two
                    // calls after it reaches 12 all phases stop, for 24 calls in total.
                    if (anim_delay < 1)
                    {
                        anim_delay++;
                    }
                    else
                    {
                        anim_delay = 0;
                        if (indexAnimation < 12)
                        {
                            indexAnimation++;
                        }
                        else
                        {
                            is_update = false;
                            is_animation = false;
                        }
                    }

                }
                else
                {
                    // Shrink phase: scaling drops by 0.15 per call. With final_Scale 1 it goes 2,
                    // 1.85, … 1.1, then snaps to 1 because 1.1 - 0.15 is not above 1.
                    if ((scaling - 0.15f) > final_Scale)
                    {
                        scaling -= 0.15f;
                    }   
                    else
                    {
                        AudioManager.PlaySound("achieve_star"+_soundNumber);
                        scaling = final_Scale;
                        is_animation = true;
                        star_effect = new MonoParticleEffect("star", current);
                    }
                }
            }
            else
            {
                if (is_animation)
                {
                    // Wait phase: with max_delay 10, anim_delay counts from 0 to 10, and the
                    // eleventh call starts the shrink phase and makes the star visible.
                    if (anim_delay < indexAnimation)
                    {
                        anim_delay++;
                    }
                    else
                    {
                        is_animation = false;
                        indexAnimation = 1;
                        anim_delay = 0;
                        is_update = true;
                        isdraw = true;
                    }
                }
            }
            // The effect is updated on every call, including after all phases have ended.
            if(star_effect != null)
            {
                star_effect.Update((float)gametime.ElapsedGameTime.TotalSeconds);
            }
            
        }


        public void Draw(SpriteBatch spriteBatch, Vector2 extra)
        {
            if (isdraw)
            {
                if (star_effect != null)
                {
                    star_effect.Draw(spriteBatch);
                }
                spriteBatch.Draw(LevelPage.star[0], current + extra, null, Color.White, this.angle, Vector2(LevelPage.star[0].Width / 2, LevelPage.star[0].Height / 2), scaling, SpriteEffects.None, 0f);
            }
        }
    }
}
