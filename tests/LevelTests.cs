using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework;
using Shared;
using Xunit;

namespace Toy_Blast.Tests
{
    [Collection("Game")]
    public class LevelTests
    {
        readonly GameFixture fixture;

        public LevelTests(GameFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void OpenedLevelShowsTheGoalsOfItsLayout()
        {
            // A tap on an open level ends in LevelPage.Call_Play_Screen(level).
            MethodInfo open = typeof(LevelPage).GetMethod("Call_Play_Screen", BindingFlags.NonPublic | BindingFlags.Instance);
            var targets = GamePlay.Instance._list_of_target;

            open.Invoke(LevelPage.Instance, new object[] { 5 });
            fixture.RunFrames(5);
            Assert.Equal(new[] { "Fixed_Brick", "Colored_Brick", "Fixed_Metal", "Fixed_Coin_Four" }, targets.Select(t => t.Index));
            Assert.Equal(new[] { 16, 4, 2, 2 }, targets.Select(t => t.Target_count));

            // Level 18 repeats layout 1: one goal, placed in the first slot again.
            open.Invoke(LevelPage.Instance, new object[] { 18 });
            fixture.RunFrames(5);
            Target goal = Assert.Single(targets);
            Assert.Equal("Move_Block1", goal.Index);
            Assert.Equal(10, goal.Target_count);
            Assert.Equal(new Vector2(55, 70), goal.position);

            // Retry loads the level again without the caller clearing the goals.
            LevelMatrix.Instance.Level(GamePlay.Instance.valid_levels[17]);
            Assert.Single(targets);
            Assert.Equal(20, GamePlay.moves);
            Assert.Equal("Move_Block1", GamePlay._matrix[0, 0]);
        }
    }
}
