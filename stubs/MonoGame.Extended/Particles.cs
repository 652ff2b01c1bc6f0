// Stand-in for MonoGame.Extended's particle system (not served by any registry): the effect,
// emitter, circle profile, modifiers and opacity interpolator that MonoParticleEffect builds, and
// SpriteBatch.Draw(ParticleEffect). Particles are released by Trigger, move, age and die after the
// emitter's life span, so ActiveParticles falls back to zero.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using MonoGame.Extended.Particles.Modifiers;
using MonoGame.Extended.Particles.Profiles;
using MonoGame.Extended.TextureAtlases;

namespace MonoGame.Extended.Particles
{
    public class Particle
    {
        public Vector2 Position;
        public Vector2 Velocity;
        public float Rotation;
        public float Scale;
        public float Opacity = 1f;
        /// <summary>
        /// Share of the life span used so far, 0 at release and 1 when the particle dies.
        /// </summary>
        public float Age;
    }

    public class ParticleReleaseParameters
    {
        public Range<int> Quantity { get; set; }
        public Range<float> Speed { get; set; }
        public Range<float> Rotation { get; set; }
        public Range<float> Scale { get; set; }
    }

    public class ParticleEmitter
    {
        static Random random = new Random();

        public TextureRegion2D TextureRegion { get; }
        public ParticleReleaseParameters Parameters { get; set; }
        public List<IModifier> Modifiers { get; } = new List<IModifier>();
        public List<Particle> Particles { get; } = new List<Particle>();

        int capacity;
        TimeSpan lifeSpan;
        Profile profile;

        public ParticleEmitter(TextureRegion2D textureRegion, int capacity, TimeSpan lifeSpan, Profile profile)
        {
            TextureRegion = textureRegion;
            this.capacity = capacity;
            this.lifeSpan = lifeSpan;
            this.profile = profile;
            // All four ranges start at zero here, so Trigger releases nothing until Quantity is
            // set; MonoGame.Extended's release parameters start at non-zero defaults, such as a
            // Quantity of 1.
            Parameters = new ParticleReleaseParameters();
        }

        /// <summary>
        /// Releases Quantity particles at position, never more than capacity alive at once.
        /// </summary>
        public void Trigger(Vector2 position)
        {
            int quantity = random.Next(Parameters.Quantity.Min, Parameters.Quantity.Max + 1);
            for (int i = 0; i < quantity && Particles.Count < capacity; i++)
            {
                Vector2 offset, heading;
                profile.GetOffsetAndHeading(random, out offset, out heading);
                Particles.Add(new Particle
                {
                    Position = position + offset,
                    Velocity = heading * random.NextSingle(Parameters.Speed),
                    Rotation = random.NextSingle(Parameters.Rotation),
                    Scale = random.NextSingle(Parameters.Scale)
                });
            }
        }

        public void Update(float elapsedSeconds)
        {
            for (int i = Particles.Count - 1; i >= 0; i--)
            {
                Particle particle = Particles[i];
                particle.Age += elapsedSeconds / (float)lifeSpan.TotalSeconds;
                if (particle.Age >= 1f)
                {
                    Particles.RemoveAt(i);
                    continue;
                }
                foreach (IModifier modifier in Modifiers)
                {
                    modifier.Update(elapsedSeconds, particle);
                }
                particle.Position += particle.Velocity * elapsedSeconds;
            }
        }
    }

    public class ParticleEffect
    {
        public Vector2 Position { get; set; }
        public List<ParticleEmitter> Emitters { get; set; } = new List<ParticleEmitter>();

        public int ActiveParticles
        {
            get
            {
                int count = 0;
                foreach (ParticleEmitter emitter in Emitters)
                {
                    count += emitter.Particles.Count;
                }
                return count;
            }
        }

        public void Trigger()
        {
            foreach (ParticleEmitter emitter in Emitters)
            {
                emitter.Trigger(Position);
            }
        }

        public void Update(float elapsedSeconds)
        {
            foreach (ParticleEmitter emitter in Emitters)
            {
                emitter.Update(elapsedSeconds);
            }
        }
    }

    public static class ParticleExtensions
    {
        /// <summary>
        /// Draws every live particle with its emitter's region, centred, faded by its opacity.
        /// </summary>
        public static void Draw(this SpriteBatch spriteBatch, ParticleEffect effect)
        {
            foreach (ParticleEmitter emitter in effect.Emitters)
            {
                TextureRegion2D region = emitter.TextureRegion;
                Vector2 origin = new Vector2(region.Bounds.Width / 2f, region.Bounds.Height / 2f);
                foreach (Particle particle in emitter.Particles)
                {
                    // Every particle is tinted white and faded by its opacity; the library's Draw
                    // also applies each particle's own colour, which this stub does not model.
                    spriteBatch.Draw(region.Texture, particle.Position, region.Bounds, Color.White * particle.Opacity, particle.Rotation, origin, particle.Scale, SpriteEffects.None, 0);
                }
            }
        }
    }
}

namespace MonoGame.Extended.Particles.Profiles
{
    /// <summary>
    /// Where a released particle starts, relative to the effect's position, and which way it goes.
    /// </summary>
    public class Profile
    {
        public enum CircleRadiation
        {
            Out
        }

        float radius;

        Profile(float radius)
        {
            this.radius = radius;
        }

        /// <summary>
        /// Particles start on a circle of the given radius and head outwards from its centre.
        /// </summary>
        public static Profile Circle(float radius, CircleRadiation radiate)
        {
            return new Profile(radius);
        }

        public void GetOffsetAndHeading(Random random, out Vector2 offset, out Vector2 heading)
        {
            float angle = (float)(random.NextDouble() * MathHelper.TwoPi);
            heading = new Vector2((float)Math.Cos(angle), (float)Math.Sin(angle));
            offset = heading * radius;
        }
    }
}

namespace MonoGame.Extended.Particles.Modifiers
{
    using MonoGame.Extended.Particles.Modifiers.Interpolators;

    public interface IModifier
    {
        void Update(float elapsedSeconds, Particle particle);
    }

    /// <summary>
    /// Hands each particle's age (0 to 1) to its interpolators.
    /// </summary>
    public class AgeModifier : IModifier
    {
        public List<IInterpolator> Interpolators { get; } = new List<IInterpolator>();

        public void Update(float elapsedSeconds, Particle particle)
        {
            foreach (IInterpolator interpolator in Interpolators)
            {
                interpolator.Update(particle.Age, particle);
            }
        }
    }

    public class RotationModifier : IModifier
    {
        /// <summary>
        /// Radians per second.
        /// </summary>
        public float RotationRate { get; set; }

        public void Update(float elapsedSeconds, Particle particle)
        {
            particle.Rotation += RotationRate * elapsedSeconds;
        }
    }

    public class LinearGravityModifier : IModifier
    {
        public Vector2 Direction { get; set; }
        public float Strength { get; set; }

        public void Update(float elapsedSeconds, Particle particle)
        {
            particle.Velocity += Direction * Strength * elapsedSeconds;
        }
    }
}

namespace MonoGame.Extended.Particles.Modifiers.Interpolators
{
    public interface IInterpolator
    {
        void Update(float amount, Particle particle);
    }

    public class OpacityInterpolator : IInterpolator
    {
        public float StartValue { get; set; }
        public float EndValue { get; set; }

        public void Update(float amount, Particle particle)
        {
            particle.Opacity = MathHelper.Lerp(StartValue, EndValue, amount);
        }
    }
}

namespace MonoGame.Extended.Particles.Modifiers.Containers
{
}
