// Stand-in for Supernova.Particles2D (not served by any registry): ParticleEffect2D, the
// ParticleEffect2DFactory builder, the circle and rectangle emission patterns and the alpha,
// directional-pull and gravity-point modifiers that SuperNova_Particle_Effect builds.
// Textures are sprite-sheet frame names, keys of Toy_Blast.GamePlay._sprites, drawn from the sheet
// passed to Draw. Particles are emitted, move, age and die after the life time given to
// Initialize, so ActiveParticleCount falls back to zero.
// Units: speeds are pixels per 1/60 s, pulls add to the speed per second, scales are percent.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Supernova.Particles2D.Modifiers;
using Supernova.Particles2D.Patterns;

namespace Supernova.Particles2D
{
    public class Particle2D
    {
        public Vector2 Position;
        public Vector2 Velocity;
        public float Scale;
        public float Alpha = 1f;
        public Color Color = Color.White;
        public string Texture;
        public float BirthMilliseconds;
        /// <summary>
        /// Share of the life time used so far, 0 at emission and 1 when the particle dies.
        /// </summary>
        public float Age;
    }

    public class ParticleEffect2D
    {
        static Random random = new Random();

        int maxParticles;
        float lifeMilliseconds;
        float maxSpeed;
        Point scaleRange;
        int emitAmount;
        IEmissionPattern pattern;
        List<string> textures;
        bool isRandomTexture;
        List<IModifier> modifiers;
        List<Particle2D> particles = new List<Particle2D>();

        internal ParticleEffect2D(int maxParticles, int lifeMilliseconds, float maxSpeed, Point scaleRange, int emitAmount, IEmissionPattern pattern, List<string> textures, bool isRandomTexture, List<IModifier> modifiers)
        {
            this.maxParticles = maxParticles;
            this.lifeMilliseconds = lifeMilliseconds;
            this.maxSpeed = maxSpeed;
            this.scaleRange = scaleRange;
            this.emitAmount = emitAmount;
            this.pattern = pattern;
            this.textures = textures;
            this.isRandomTexture = isRandomTexture;
            this.modifiers = modifiers;
        }

        public int ActiveParticleCount
        {
            get { return particles.Count; }
        }

        /// <summary>
        /// Adds the emit amount of particles around position, born at totalMilliseconds, as long as
        /// fewer than the pool size are alive. Textures are taken in turn, or at random when the
        /// builder said so; randomColor tints each particle with a random colour.
        /// </summary>
        public void Emit(float totalMilliseconds, Vector2 position, bool randomColor)
        {
            for (int i = 0; i < emitAmount && particles.Count < maxParticles; i++)
            {
                float angle = (float)(random.NextDouble() * MathHelper.TwoPi);
                float speed = (float)random.NextDouble() * maxSpeed;
                Particle2D particle = new Particle2D
                {
                    Position = position + pattern.GetOffset(random),
                    Velocity = new Vector2((float)Math.Cos(angle), (float)Math.Sin(angle)) * speed,
                    Scale = random.Next(scaleRange.X, scaleRange.Y + 1) / 100f,
                    BirthMilliseconds = totalMilliseconds
                };
                if (textures.Count > 0)
                {
                    particle.Texture = isRandomTexture ? textures[random.Next(textures.Count)] : textures[i % textures.Count];
                }
                if (randomColor)
                {
                    particle.Color = new Color(random.Next(256), random.Next(256), random.Next(256));
                }
                particles.Add(particle);
            }
        }

        /// <summary>
        /// Drops the particles older than the life time at totalMilliseconds, then applies the
        /// modifiers to the rest and moves them for elapsedSeconds.
        /// </summary>
        public void Update(float totalMilliseconds, float elapsedSeconds)
        {
            for (int i = particles.Count - 1; i >= 0; i--)
            {
                Particle2D particle = particles[i];
                particle.Age = (totalMilliseconds - particle.BirthMilliseconds) / lifeMilliseconds;
                if (particle.Age >= 1f)
                {
                    particles.RemoveAt(i);
                    continue;
                }
                foreach (IModifier modifier in modifiers)
                {
                    modifier.Update(particle, elapsedSeconds);
                }
                particle.Position += particle.Velocity * elapsedSeconds * 60f;
            }
        }

        public void Draw(SpriteBatch spriteBatch, Texture2D spriteSheet)
        {
            Draw(spriteBatch, Vector2.Zero, spriteSheet);
        }

        /// <summary>
        /// Draws every particle's frame from the sheet, shifted by position.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch, Vector2 position, Texture2D spriteSheet)
        {
            foreach (Particle2D particle in particles)
            {
                SpriteReader.SpriteFrame frame = Toy_Blast.GamePlay._sprites[particle.Texture];
                spriteBatch.Draw(spriteSheet, position + particle.Position, frame._source, particle.Color * particle.Alpha, 0f, frame.center, particle.Scale, SpriteEffects.None, 0f);
            }
        }
    }

    /// <summary>
    /// Builds a ParticleEffect2D: Initialize(pool size, life time in ms), then the settings, then
    /// Create.
    /// </summary>
    public class ParticleEffect2DFactory
    {
        int maxParticles;
        int lifeMilliseconds;
        float maxSpeed;
        Point scaleRange = new Point(100, 100);
        int emitAmount;
        IEmissionPattern pattern = new CircleEmissionPattern(0);
        List<string> textures = new List<string>();
        bool isRandomTexture;
        List<IModifier> modifiers = new List<IModifier>();

        public static ParticleEffect2DFactory Initialize(int maxParticles, int particleLifeMilliseconds)
        {
            return new ParticleEffect2DFactory { maxParticles = maxParticles, lifeMilliseconds = particleLifeMilliseconds };
        }

        public ParticleEffect2DFactory SetMaxParticleSpeed(float speed)
        {
            maxSpeed = speed;
            return this;
        }

        /// <summary>
        /// Smallest and largest scale in percent of the frame's size.
        /// </summary>
        public ParticleEffect2DFactory SetScaleRange(Point range)
        {
            scaleRange = range;
            return this;
        }

        public ParticleEffect2DFactory SetEmitAmount(int amount)
        {
            emitAmount = amount;
            return this;
        }

        public ParticleEffect2DFactory SetEmissionPattern(IEmissionPattern pattern)
        {
            this.pattern = pattern;
            return this;
        }

        public ParticleEffect2DFactory AddTexture(string texture)
        {
            textures.Add(texture);
            return this;
        }

        public ParticleEffect2DFactory AddTexture(string[] textures)
        {
            this.textures.AddRange(textures);
            return this;
        }

        public ParticleEffect2DFactory IsRandomTexture(bool isRandom)
        {
            isRandomTexture = isRandom;
            return this;
        }

        public ParticleEffect2DFactory AddModifier(IModifier modifier)
        {
            modifiers.Add(modifier);
            return this;
        }

        public ParticleEffect2D Create()
        {
            return new ParticleEffect2D(maxParticles, lifeMilliseconds, maxSpeed, scaleRange, emitAmount, pattern, textures, isRandomTexture, modifiers);
        }
    }
}

namespace Supernova.Particles2D.Patterns
{
    /// <summary>
    /// Where a particle starts, relative to the emit position.
    /// </summary>
    public interface IEmissionPattern
    {
        Vector2 GetOffset(Random random);
    }

    public class CircleEmissionPattern : IEmissionPattern
    {
        int radius;

        public CircleEmissionPattern(int radius)
        {
            this.radius = radius;
        }

        public Vector2 GetOffset(Random random)
        {
            float angle = (float)(random.NextDouble() * MathHelper.TwoPi);
            float distance = (float)random.NextDouble() * radius;
            return new Vector2((float)Math.Cos(angle), (float)Math.Sin(angle)) * distance;
        }
    }

    public class RectangleEmissionPattern : IEmissionPattern
    {
        int width, height;

        public RectangleEmissionPattern(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        /// <summary>
        /// A point of the width x height rectangle centred on the emit position.
        /// </summary>
        public Vector2 GetOffset(Random random)
        {
            return new Vector2(((float)random.NextDouble() - 0.5f) * width, ((float)random.NextDouble() - 0.5f) * height);
        }
    }
}

namespace Supernova.Particles2D.Modifiers
{
    public interface IModifier
    {
        void Update(Particle2D particle, float elapsedSeconds);
    }
}

namespace Supernova.Particles2D.Modifiers.Alpha
{
    /// <summary>
    /// Fades a particle from opaque at birth to clear at the end of its life.
    /// </summary>
    public class AlphaAgeTransform : IModifier
    {
        public void Update(Particle2D particle, float elapsedSeconds)
        {
            particle.Alpha = 1f - particle.Age;
        }
    }
}

namespace Supernova.Particles2D.Modifiers.Movement.Gravity
{
    /// <summary>
    /// Pulls every particle the same way.
    /// </summary>
    public class DirectionalPull : IModifier
    {
        public Vector2 Gravity { get; set; }

        public void Update(Particle2D particle, float elapsedSeconds)
        {
            particle.Velocity += Gravity * elapsedSeconds;
        }
    }

    /// <summary>
    /// Pulls particles towards Position with Strength while they are farther than Radius from it.
    /// </summary>
    public class GravityPoint : IModifier
    {
        public float Strength { get; set; }
        public float Radius { get; set; }
        public Vector2 Position { get; set; }

        public void Update(Particle2D particle, float elapsedSeconds)
        {
            Vector2 toPoint = Position - particle.Position;
            float distance = toPoint.Length();
            if (distance > Radius)
            {
                particle.Velocity += toPoint / distance * Strength * elapsedSeconds;
            }
        }
    }
}

namespace Supernova.Particles2D.Modifiers.Color
{
}

namespace Supernova.Particles2D.Modifiers.Containers
{
}
