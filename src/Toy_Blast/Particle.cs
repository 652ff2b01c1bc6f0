/*
 * Particle is one sprite particle: a source rectangle, a position, a spin, a colour, a size and a
 * frame lifetime. Each Update moves it by Velocity, turns it by AngularVelocity, counts TTL down
 * by one and lowers transparency by 0.02, so the owner can drop it once TTL reaches 0.
 */
namespace Toy_Blast
{
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
    using System.Runtime.CompilerServices;
    using Shared;

    public class Particle : StaticThing
    {
        public float transparency;

        public Particle(Rectangle texture, Vector2 position, Vector2 velocity, float angle, float angularVelocity, Color color, float size, int ttl)
        {
            // Texture is a Rectangle, a source region inside a sprite sheet, not a texture object.
            this.Texture = texture;
            this.Position = position;
            this.Velocity = velocity;
            this.Angle = angle;
            this.AngularVelocity = angularVelocity;
            this.Color = color;
            this.Size = size;
            this.TTL = ttl;
            this.transparency = 1f;
        }

        public void Draw(SpriteBatch spriteBatch, Vector2 extraPosition)
        {
        }

        public void Update()
        {
            this.TTL--;
            this.Position += this.Velocity;
            this.Angle += this.AngularVelocity;
            // Transparency is not clamped; it starts at 1, is 0.4 after 30 updates and goes below
            // 0 after 50.
            this.transparency -= 0.02f;
        }

        public Rectangle Texture { get; set; }

        public Vector2 Position { get; set; }

        public Vector2 Velocity { get; set; }

        public float Angle { get; set; }

        public float AngularVelocity { get; set; }

        public Color Color { get; set; }

        public float Size { get; set; }

        public int TTL { get; set; }
    }
}
