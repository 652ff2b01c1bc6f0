/*
 * Opens levels as a player would, by tapping world points through the fixture, and reads the goals
 * and move count GamePlay sets for each. Later levels are opened through LevelPage's non-public
 * Call_Play_Screen by reflection, which skips the map's buttons.
 */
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
        public void TappingAnOpenLevelShowsTheGoalsOfItsLayoutAndCloseHidesThem()
        {
            var targets = GamePlay.Instance._list_of_target;

            // Level 1 is the first button of the first episode.
            fixture.Tap(79, 218);
            fixture.RunFrames(3);
            Assert.True(fixture.Do(() => LevelPage.Instance.isPlayScreen));
            Target goal = Assert.Single(targets);
            Assert.Equal("Move_Block1", goal.Index);
            Assert.Equal(10, goal.Target_count);
            Assert.Equal(20, GamePlay.moves);

            // A tap 20 units inside (375, 150) is expected to hit the panel's close button.
            fixture.Tap(375 + 20, 150 + 20);
            fixture.RunFrames(3);
            Assert.False(fixture.Do(() => LevelPage.Instance.isPlayScreen));

            // A later level on the same layout places its goal in the first slot again.
            MethodInfo open = typeof(LevelPage).GetMethod("Call_Play_Screen", BindingFlags.NonPublic | BindingFlags.Instance);
            // Level 5 lists four goals, checked in order with their counts.
            fixture.Do(() => open.Invoke(LevelPage.Instance, new object[] { 5 }));
            Assert.Equal(new[] { "Fixed_Brick", "Colored_Brick", "Fixed_Metal", "Fixed_Coin_Four" }, targets.Select(t => t.Index));
            Assert.Equal(new[] { 16, 4, 2, 2 }, targets.Select(t => t.Target_count));
            fixture.Do(() => open.Invoke(LevelPage.Instance, new object[] { 18 }));
            goal = Assert.Single(targets);
            Assert.Equal(new Vector2(55, 70), goal.position);
            // Back to the level map, where the other tests start.
            fixture.Do(() => LevelPage.Instance.onBackKey());
        }
    }
}
