// Stand-in for MonoGame-Android's AndroidGameActivity and its static Game.Activity (not in
// MonoGame's desktop build): the activity whose content is the game. The game's view here is its
// desktop window, under which the device stand-in (Host.Device) feeds touches and the Back key.
namespace Microsoft.Xna.Framework
{
    public class AndroidGameActivity : global::Android.App.Activity
    {
        private Game game;

        /// <summary>
        /// Makes the game the activity's content and attaches the device to it. As on a phone, the
        /// game's back buffer is the whole screen (a window of the screen's size: a desktop's
        /// full-screen mode switch to the phone's size is not wanted here).
        /// </summary>
        public void SetContentView(Game game)
        {
            this.game = game;
            GraphicsDeviceManager graphics = (GraphicsDeviceManager)game.Services.GetService(typeof(IGraphicsDeviceManager));
            graphics.IsFullScreen = false;
            graphics.PreferredBackBufferWidth = Graphics.GraphicsAdapter.DefaultAdapter.CurrentDisplayMode.Width;
            graphics.PreferredBackBufferHeight = Graphics.GraphicsAdapter.DefaultAdapter.CurrentDisplayMode.Height;
            game.Components.Add(new global::Host.Device(game));
        }

        /// <summary>
        /// Sends the app to the background: its window leaves the screen, which ends the run here.
        /// </summary>
        public bool MoveTaskToBack(bool nonRoot)
        {
            game.Exit();
            return true;
        }
    }

    public static class GameActivityExtension
    {
        extension(Game)
        {
            /// <summary>
            /// The running activity.
            /// </summary>
            public static AndroidGameActivity Activity => Shared.Activity1._instance;
        }
    }
}
