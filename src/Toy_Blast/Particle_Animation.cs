/*
 * Particle_Animation keeps a list of particles that all start at one position and share one
 * colour. GenerateNewParticle builds a particle with random velocity, random spin and random
 * lifetime. Update advances every particle and removes the ones whose TTL has run out, and Draw
 * passes each particle to its own Draw with a zero offset.
 */
using System.Collections.Generic;
using TweenEngine;
using TweenAccesors;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Shared;

namespace Toy_Blast
{
    class Particle_Animation : StaticThing
    {
        public Vector2 position;
        private List<Particle> _listOfStars;
        private int listIndex;
        int maxTTL = 30;
        public float scale;
        float bubbleScale;
        public Color color = Color.White;
        int maxDelay = 0, delay = 0;

        public Particle_Animation(Vector2 position)
        {
            this.position = position;
            _listOfStars = new List<Particle>();
        }

        public void Update(int index)
        {
            for (int i = 0; i < _listOfStars.Count; i++)
            {
                _listOfStars[i].Update();

                if (_listOfStars[i].TTL <= 0)
                {
                    _listOfStars.RemoveAt(i);
                    // RemoveAt shifts the next particle into slot i, so i is stepped back to avoid
                    // skipping it.
                    i--;
                }
            }
        }

        private Particle GenerateNewParticle(Rectangle _texture)
        {
            // Each axis is uniform in [-1, 1) times 2.5, so each component moves at most about 2.5
            // px per frame.
            Vector2 velocity = 2.5f * new Vector2(
                (float)(MainPage.ran.NextDouble() * 2 - 1),
                (float)(MainPage.ran.NextDouble() * 2 - 1));

            float angle = 0;
            float angularVelocity = 0.1f * (float)(MainPage.ran.NextDouble() * 2 - 1);
            float size = 0.2f;
            // Random.Next excludes its upper bound, so lifetimes run from 10 to 29 frames.
            int ttl = MainPage.ran.Next(10, maxTTL);

            return new Particle(_texture, position, velocity, angle, angularVelocity, color, size, ttl);
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            for (int i = 0; i < _listOfStars.Count; i++)
            {
                _listOfStars[i].Draw(spriteBatch, Vector2(0, 0));
            }


        }

        public Color ReturnColor(int index)
        {
            return Color.White;
        }
    }
}
