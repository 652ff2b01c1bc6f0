/*
 * Drives one blast effect with 16 ms game-time steps, the way GamePlay does, and checks that it
 * stays listed while its particles live and is gone within three seconds.
 */
using System;
using Microsoft.Xna.Framework;
using Toy_Blast.Code_Files;
using Xunit;

namespace Toy_Blast.Tests
{
    [Collection("Game")]
    public class EffectsTests
    {
        readonly GameFixture game;

        public EffectsTests(GameFixture game)
        {
            this.game = game;
        }

        [Fact]
        public void BlastEffectLeavesItsListOnceItsParticlesHaveDied()
        {
            game.Do(() =>
            {
                // "Star": 40 particles that live 1000 ms. GamePlay drives the list as below, walking it
                // backwards because a finished effect removes itself.
                var effects = GamePlay.Instance._supernova_particle_effects;
                effects.Clear();
                effects.Add(new SuperNova_Particle_Effect("Star", new Vector2(240, 400)));
                // At 16 ms a step, 1000 ms is passed at the 63rd step (1008 ms).
                TimeSpan step = TimeSpan.FromMilliseconds(16), total = TimeSpan.Zero;

                // The 3 s cap ends the loop if the effect never leaves, so the test fails at
                // Assert.Empty instead of hanging.
                while (effects.Count > 0 && total.TotalSeconds < 3)
                {
                    total += step;
                    for (int i = effects.Count - 1; i >= 0; i--)
                    {
                        effects[i].Update(new GameTime(total, step), i);
                    }
                    if (total.TotalMilliseconds < 1000)
                    {
                        Assert.Single(effects);
                    }
                }

                Assert.Empty(effects);
            });
        }
    }
}
