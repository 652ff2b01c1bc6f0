/*
 * Particle burst: the constructor spawns 40 star particles at one point, and each Update call ages
 * them and removes each one whose TTL reaches 0, so the list empties on its own. Draw renders the
 * remaining particles with an offset.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Shared
{

    public class BurstAnimation : StaticThing
    {
        public Vector2 position;
        public List<Particle> _listOfStars;
        public Color color;
        public float scale;
        private int maxDelay;
        private int texture_index;
        int maxTTL = 50;
        public BurstAnimation(Vector2 position, Color _color, int maxTTL, int Delay, float scale = 0.01f, int _texture = 17)
        {
            this.position = position;
            _listOfStars = new List<Particle>();
            this.maxTTL = maxTTL;
            color = _color;
            this.scale = scale;
            this.maxDelay = Delay;
            texture_index = _texture;

            // All 40 particles are created here; none are added later.
            while (_listOfStars.Count < 40)
                _listOfStars.Add(GenerateNewParticle());
        }
        public void Update(int remove = -1)
        {
            for (int index = 0; index < _listOfStars.Count; index++)
            {
                _listOfStars[index].Update();
                if (_listOfStars[index].TTL <= 0)
                {
                    _listOfStars.RemoveAt(index);
                    // Steps back so the element that shifted into this slot is not skipped.
                    index--;
                }
            }
        }
        private Particle GenerateNewParticle()
        {
            // Horizontal speed lies in [-4, 4) and vertical speed in [-14, 14). Size is scale
            // times 0 to 19, which gives 0 to 0.19 at the default 0.01. TTL runs from 10 to maxTTL
            // - 1, and Random.Next throws if maxTTL is below 10.
            Vector2 velocity = Vector2(
                4 * (float)(MainPage.ran.NextDouble() * 2 - 1),
                (float)(MainPage.ran.NextDouble() * 2 - 1) * 14);

            float angle = 0;
            float angularVelocity = 0;
            float size = scale * MainPage.ran.Next(20);
            int ttl = MainPage.ran.Next(10, maxTTL);

            return new Particle(LevelPage.star[0], position, velocity, angle, angularVelocity, color, size, ttl);
        }
        public void Draw(SpriteBatch spriteBatch, Vector2 extra)
        {
            for (int index = 0; index < _listOfStars.Count; index++)
            {
                _listOfStars[index].Draw(spriteBatch, extra);
            }
        }
        public Color  ReturnColor(int index)
        {
            return Color.White;
        }
    }
}
