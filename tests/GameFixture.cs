using System;
using System.IO;
using System.Reflection;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;
using Shared;
using Xunit;

namespace Toy_Blast.Tests
{
    /// <summary>
    /// Starts the game once for all tests as the host does (Activity1.OnCreate runs Start), on a
    /// thread of its own with a fresh database, and waits for the level page. Tests act on the
    /// game's thread through Do, which runs between two frames.
    /// </summary>
    public class GameFixture : IDisposable
    {
        static readonly MethodInfo addTouchEvent = typeof(TouchPanel).GetMethod("AddEvent", BindingFlags.NonPublic | BindingFlags.Static, new[] { typeof(int), typeof(TouchLocationState), typeof(Vector2) });

        public string Home { get; } = Path.Combine(Path.GetTempPath(), "toy_blast_tests_" + Guid.NewGuid().ToString("N"));
        Thread gameThread;
        Exception failure;

        internal Microsoft.Xna.Framework.Game Game => ScreenManager._instance.Game;

        public GameFixture()
        {
            Directory.CreateDirectory(Home);
            Environment.SetEnvironmentVariable("HOME", Home);
            gameThread = new Thread(() =>
            {
                try { new Activity1().PerformCreate(null); }
                catch (Exception e) { failure = e; }
            }) { IsBackground = true };
            gameThread.Start();
            DateTime end = DateTime.Now.AddSeconds(90);
            while (ScreenManager.updateableGameScreen != LevelPage.Instance)
            {
                if (failure != null)
                    throw new Exception("the game stopped", failure);
                if (DateTime.Now > end)
                    throw new TimeoutException("the game did not reach the level page");
                Thread.Sleep(100);
            }
            RunFrames(2);
        }

        /// <summary>Runs the action on the game's thread and waits for it.</summary>
        public T Do<T>(Func<T> action)
        {
            if (failure != null)
                throw new Exception("the game stopped", failure);
            T result = default(T);
            Exception error = null;
            ManualResetEventSlim done = new ManualResetEventSlim();
            Activity1._instance.RunOnUiThread(() =>
            {
                try { result = action(); }
                catch (Exception e) { error = e; }
                done.Set();
            });
            DateTime end = DateTime.Now.AddSeconds(30);
            while (!done.Wait(100))
            {
                if (failure != null)
                    throw new Exception("the game stopped", failure);
                if (DateTime.Now > end)
                    throw new TimeoutException("the game's thread did not run the action");
            }
            if (error != null)
                throw new Exception("on the game's thread", error);
            return result;
        }

        public void Do(Action action)
        {
            Do<bool>(() => { action(); return true; });
        }

        /// <summary>Waits, frame by frame, until the condition holds on the game's thread.</summary>
        public void WaitUntil(Func<bool> condition, double seconds = 20)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!Do(condition))
            {
                if (DateTime.Now > end)
                    throw new TimeoutException("condition not met in " + seconds + " s");
                Thread.Sleep(30);
            }
        }

        public void RunFrames(int frames)
        {
            for (int i = 0; i < frames; i++)
                Do(() => { });
        }

        /// <summary>
        /// A finger tap at a point of the 480x800 world, put where the letterboxed camera draws it
        /// in the window.
        /// </summary>
        public void Tap(float x, float y)
        {
            Vector2 screen = Do(() =>
            {
                ScreenManager manager = ScreenManager._instance;
                Vector2 p = Vector2.Transform(new Vector2(x, y), manager._camera.GetViewMatrix(Vector2.One));
                return p + new Vector2(manager.GraphicsDevice.Viewport.X, manager.GraphicsDevice.Viewport.Y);
            });
            TapScreen(screen.X, screen.Y);
        }

        /// <summary>A finger tap at a pixel of the window.</summary>
        public void TapScreen(float x, float y)
        {
            Vector2 screen = new Vector2(x, y);
            Do(() => addTouchEvent.Invoke(null, new object[] { 7, TouchLocationState.Pressed, screen }));
            Do(() => addTouchEvent.Invoke(null, new object[] { 7, TouchLocationState.Released, screen }));
            RunFrames(1);
        }

        public void Dispose()
        {
            Directory.Delete(Home, true);
        }
    }

    [CollectionDefinition("Game")]
    public class GameCollection : ICollectionFixture<GameFixture>
    {
    }
}
