/*
 * A single sprite that moves, spins and fades. Update advances position by velocity and angle by
 * angular velocity, lowers TTL by one and transparency by 0.01; Draw centers the texture at
 * Position plus an outside offset, scaled by Size and tinted with Color times transparency.
 */
namespace Shared
{
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;

         public class Particle: StaticThing
        {
            public float transparency = 0;
             public Texture2D Texture { get; set; }
            public Vector2 Position { get; set; }
            public Vector2 Velocity { get; set; }
            public float Angle { get; set; }
            public float AngularVelocity { get; set; }
            public Color Color { get; set; }
            public float Size { get; set; }
            public int TTL { get; set; }

            public Particle(Texture2D texture, Vector2 position, Vector2 velocity, float angle, float angularVelocity, Color color, float size, int ttl)
            {
                Texture = texture;
                Position = position;
                Velocity = velocity;
                Angle = angle;
                AngularVelocity = angularVelocity;
                Color = color;
                Size = size;
                TTL = ttl;
                transparency = 1.0f;
            }

            public void Update()
            {
                TTL--;

                Position += Velocity;
                Angle += AngularVelocity;
                // Starting from 1.0, transparency reaches zero after 100 updates whatever TTL was
                // given, and Update itself never stops it from going below zero.
                transparency -= .01f;
            }

            public void Draw(SpriteBatch spriteBatch, Vector2 extraPosition)
            {
                spriteBatch.Draw(Texture, Position+ extraPosition, null, Color *transparency, Angle, Vector2(Texture.Width / 2, Texture.Height / 2), Size, SpriteEffects.None, 0);
            }
        }
}
