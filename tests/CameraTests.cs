using Microsoft.Xna.Framework.Graphics;
using Shared;
using Xunit;

namespace Toy_Blast.Tests
{
    [Collection("Game")]
    public class CameraTests
    {
        readonly GameFixture game;

        public CameraTests(GameFixture game)
        {
            this.game = game;
        }

        [Fact]
        public void ATapInALetterboxedWindowLandsOnTheIconDrawnThere()
        {
            // An 800x480 window: the 480x800 world is fitted by 0.6 into a 288x480 box 256 px from
            // the left, with black bars on both sides.
            PresentationParameters pp = game.Do(() => game.Game.GraphicsDevice.PresentationParameters);
            int width = pp.BackBufferWidth, height = pp.BackBufferHeight;
            game.Do(() => { pp.BackBufferWidth = 800; pp.BackBufferHeight = 480; ScreenManager._instance.UpdateConfiguration(); });
            try
            {
                game.RunFrames(3);
                Assert.Equal(new Viewport(256, 0, 288, 480).Bounds, game.Do(() => game.Game.GraphicsDevice.Viewport.Bounds));
                int sound = MainPage.settingArray[0];

                // The sound icon fills the world's (85..145, 3..63); its middle (115, 33) is drawn at
                // (325, 19.8) of the window.
                game.TapScreen(256 + 115 * 0.6f, 33 * 0.6f);
                game.RunFrames(2);
                Assert.NotEqual(sound, MainPage.settingArray[0]);

                // A second tap there turns it back.
                game.TapScreen(256 + 115 * 0.6f, 33 * 0.6f);
                game.RunFrames(2);
                Assert.Equal(sound, MainPage.settingArray[0]);
            }
            finally
            {
                game.Do(() => { pp.BackBufferWidth = width; pp.BackBufferHeight = height; ScreenManager._instance.UpdateConfiguration(); });
            }
        }
    }
}
