using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework;
using Shared;
using Xunit;

namespace Toy_Blast.Tests
{
    /// <summary>
    /// The start through Activity1 to the level map, the hardware Back key on the map and
    /// dragging the map.
    /// </summary>
    [Collection("Game")]
    public class StartTests : IDisposable
    {
        readonly GameFixture game;

        public StartTests(GameFixture game)
        {
            this.game = game;
        }

        public void Dispose()
        {
            game.Do(() => ScreenManager._instance.setCurrentScreen(LevelPage.Instance, false));
        }

        /// <summary>
        /// The hardware Back key as the device reports it: one frame of GamePad Back, which
        /// ScreenManager.Update polls (the device stand-in releases it on the next frame).
        /// </summary>
        internal static void PressBack(GameFixture game)
        {
            game.Do(() => game.Game.Components.OfType<Host.Device>().Single().PressBack());
            game.RunFrames(3);
        }

        [Fact]
        public void StartThroughActivity1FillsTheSplashBarAndOpensTheLevelPage()
        {
            Assert.IsType<Start>(game.Game);
            Assert.Same(Activity1._instance, ScreenManager._instance._activiy);
            // The splash was shown and handed over to the level page once its bar reached 100,
            // which resets it for a later visit.
            Assert.Contains(SplashScreen.Instance, ScreenManager.gameScreens);
            Assert.Equal(0, SplashScreen.progressvalue);
            Assert.NotNull(GamePlay.Instance.game_elements);
            Assert.Same(LevelPage.Instance, ScreenManager.updateableGameScreen);
            Assert.Equal(57, LevelPage.Instance._episode_buttons.Count);
        }

        [Fact]
        public void BackOnTheLevelPageAsksToExitAndNoReturnsToTheMap()
        {
            TextWriter output = Console.Out;
            TextReader input = Console.In;
            StringWriter console = new StringWriter();
            Console.SetOut(console);
            Console.SetIn(new StringReader("No\n"));
            try
            {
                game.Do(() => Activity1._instance.Window.DecorView.SystemUiVisibility = 0);
                PressBack(game);
                // No's handler makes the game full screen again.
                game.WaitUntil(() => Activity1._instance.Window.DecorView.SystemUiVisibility != 0);

                Assert.Contains("[dialog] Do you want to exit ?", game.Do(() => console.ToString()));
                Assert.Contains("Yes | No", game.Do(() => console.ToString()));
                game.RunFrames(3);
                Assert.Same(LevelPage.Instance, ScreenManager.updateableGameScreen);
                Assert.Null(ScreenManager.fadedGameScreen);
            }
            finally
            {
                Console.SetOut(output);
                Console.SetIn(input);
            }
        }

        /// <summary>
        /// The mouse pressed at (240, from) of the window, moved in steps to (240, to) and
        /// released, by xdotool, so that it reaches the map through the device as a user's drag does.
        /// </summary>
        void Drag(float from, float to)
        {
            Point window = game.Do(() => game.Game.Window.ClientBounds.Location);
            Xdotool("mousemove " + (window.X + 240) + " " + (window.Y + from) + " mousedown 1");
            for (int i = 1; i <= 6; i++)
            {
                Xdotool("mousemove " + (window.X + 240) + " " + (int)(window.Y + from + (to - from) * i / 6));
            }
            Xdotool("mouseup 1");
        }

        void Xdotool(string arguments)
        {
            Process.Start("xdotool", arguments).WaitForExit();
            game.RunFrames(2);
        }

        [Fact]
        public void DragScrollsTheMapAndItSettlesWithinItsBounds()
        {
            LevelPage page = LevelPage.Instance;
            // The map as it is shown: a screen built later while the map is current (GameSummary
            // when reward coins land, Coin.cs:91) switches the touch panel to taps only.
            game.Do(() => ScreenManager._instance.setCurrentScreen(page, false));
            float bottom = game.Do(() => (float)typeof(LevelPage).GetField("down_boundary", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(page));
            float start = game.Do(() => page.CurrentYCord);

            // Dragging up moves the map up by the drag.
            Drag(700, 300);
            float moved = game.Do(() => page.CurrentYCord);
            Assert.Equal(start - 400, moved);

            // Dragging down past the top overshoots by at most 30 and eases back to 0.
            Drag(100, 750);
            Assert.InRange(game.Do(() => page.CurrentYCord), 0, 30);
            game.WaitUntil(() => page.CurrentYCord == 0);

            // The same at the bottom of the map.
            game.Do(() => page.CurrentYCord = bottom + 100);
            Drag(750, 100);
            Assert.InRange(game.Do(() => page.CurrentYCord), bottom - 30, bottom);
            game.WaitUntil(() => page.CurrentYCord == bottom);
        }
    }
}
