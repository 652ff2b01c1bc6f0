/*
 * Wraps a MonoGame.Extended particle effect that fires one burst at a given position and reports
 * when the burst has died out. The constructor builds the emitter named by effect_name, in both
 * cases from the first LevelPage.star texture, and triggers it at once. The caller then calls
 * Update each frame until it returns true, and Draw to render it.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using MonoGame.Extended;
using MonoGame.Extended.Particles.Profiles;
using MonoGame.Extended.Particles.Modifiers;
using MonoGame.Extended.Particles.Modifiers.Interpolators;
using MonoGame.Extended.TextureAtlases;
using MonoGame.Extended.Particles;
using Toy_Blast;
namespace Shared
{
    class MonoParticleEffect
    {
        /// <summary>
        /// Only assigned for the names "rect" and "star".
        /// </summary>
        ParticleEffect effect;
        Vector2 position;
        public MonoParticleEffect(string effect_name, Vector2 pos)
        {
            position = pos;
            switch (effect_name)
            {
                case "rect":
                    ParticleInit(new TextureRegion2D(LevelPage.star[0]));
                    break;
                case "star":
                    ParticleStar(new TextureRegion2D(LevelPage.star[0]));
                    break;
                default:
                    break;
            }
            // Releases the burst immediately, so particles already exist before the first Update.
            effect.Trigger();
        }

        void ParticleInit(TextureRegion2D textureRegion)
        {
            // Capacity 40 with Quantity 40 releases every particle in one trigger. Each lives two
            // seconds, starting on a radius-10 circle and moving outward at speeds from 10 to 60.
            effect = new ParticleEffect
            {
                Position = position,
                Emitters = new List<ParticleEmitter>
        {
            new ParticleEmitter(textureRegion, 40, TimeSpan.FromSeconds(2), Profile.Circle(10, Profile.CircleRadiation.Out))
            {
                // Particles spin at rate -2.1 and are pulled by a gravity of strength 15 along
                // positive Y, which is downward on screen.
                Parameters = new ParticleReleaseParameters
                {
                    Speed = new Range<float>(10f, 60),
                    Quantity = 40,
                    Rotation = new Range<float>(-1f, 1f),
                    Scale = new Range<float>(0.03f, 0.06f)
                },
                Modifiers =
                {
                    new AgeModifier
                    {
                        // Opacity falls from 1 to 0 over each particle's age, so particles fade
                        // out across their two-second life.
                        Interpolators =
                        {
                            new OpacityInterpolator
                            {
                                StartValue = 1f,
                                EndValue = 0.0f
                            }
                        }
                    },
                    new RotationModifier {RotationRate = -2.1f},
                    new LinearGravityModifier
                     {
                         Direction = new Vector2(0, 9.8f),
                         Strength = 15,
                     }
                }
            }}
            };
        }

        void ParticleStar(TextureRegion2D textureRegion)
        {
            // Same setup as ParticleInit but with 60 particles from a radius-30 circle, faster at
            // 50 to 100, and larger at scale 0.05 to 0.08.
            effect = new ParticleEffect
            {
                Position = position,
                Emitters = new List<ParticleEmitter>
        {
            new ParticleEmitter(textureRegion, 60, TimeSpan.FromSeconds(2), Profile.Circle(30, Profile.CircleRadiation.Out))
            {
                Parameters = new ParticleReleaseParameters
                {
                    Speed = new Range<float>(50, 100f),
                    Quantity = 60,
                    Rotation = new Range<float>(-1f, 1f),
                    Scale = new Range<float>(0.05f, 0.08f)
                },
                Modifiers =
                {
                    new AgeModifier
                    {
                        Interpolators =
                        {
                            new OpacityInterpolator
                            {
                                StartValue = 1f,
                                EndValue = 0.0f
                            }
                        }
                    },
                    new RotationModifier {RotationRate = -2.1f},
                    new LinearGravityModifier
                     {
                         Direction = new Vector2(0, 9.8f),
                         Strength = 15,
                     }
                }
            }}
            };
        }

        /// <summary>
        /// Returns true without updating once no particles remain. The check runs before Update, so
        /// "done" is reported on the call after the last particle expires.
        /// </summary>
        public bool Update(float delta)
        {
            if (effect.ActiveParticles == 0)
            {
                return true;
            }
            effect.Update(delta);
            return false;
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            // Uses the MonoGame.Extended SpriteBatch extension for ParticleEffect, inside the
            // caller's Begin/End.
            spriteBatch.Draw(effect);
        }
    }
}
