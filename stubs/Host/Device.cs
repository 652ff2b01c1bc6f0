// Stand-in for the Android device under the game (touch screen and hardware Back key), on
// MonoGame's desktop build. Each frame it feeds the mouse to the touch panel as one finger (through
// MonoGame's internal TouchPanel.AddEvent, so taps and drags arrive as gestures), turns a press of
// the keyboard's Escape into one frame of GamePad Back (as MonoGame-Android reports the Back key)
// through an SDL virtual game controller, and runs what was posted to the UI thread.
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;

namespace Host
{
    public class Device : GameComponent
    {
        private const int FingerId = 1;
        private const int BackButton = 4;

        private static readonly MethodInfo addTouchEvent = typeof(TouchPanel).GetMethod("AddEvent", BindingFlags.NonPublic | BindingFlags.Static, new[] { typeof(int), typeof(TouchLocationState), typeof(Vector2) });

        private bool fingerDown;
        private Vector2 fingerPosition;
        private IntPtr backKeyJoystick;
        private bool escapeDown;
        private bool backPressed;

        static Device()
        {
            // The SDL2 library MonoGame has loaded (its file name differs per platform).
            IntPtr sdl = (IntPtr)typeof(Game).Assembly.GetType("Sdl").GetField("NativeLibrary", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static).GetValue(null);
            NativeLibrary.SetDllImportResolver(typeof(Device).Assembly, (name, assembly, path) => name == "SDL2" ? sdl : IntPtr.Zero);
        }

        public Device(Game game)
            : base(game)
        {
        }

        public override void Initialize()
        {
            // A virtual game controller (type 2) whose button 4 is mapped to Back.
            int index = SDL_JoystickAttachVirtual(2, 6, 15, 0);
            byte[] guid = new byte[33];
            SDL_JoystickGetGUIDString(SDL_JoystickGetDeviceGUID(index), guid, guid.Length);
            SDL_GameControllerAddMapping(System.Text.Encoding.ASCII.GetString(guid, 0, 32) + ",Back key,back:b" + BackButton + ",");
            typeof(GamePad).GetMethod("AddDevice", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { index });
            backKeyJoystick = SDL_JoystickOpen(index);
            base.Initialize();
        }

        public override void Update(GameTime gameTime)
        {
            FeedMouse();
            FeedBackKey();
            Android.App.Activity.RunPosted();
            base.Update(gameTime);
        }

        private void FeedMouse()
        {
            MouseState mouse = Mouse.GetState();
            // MonoGame's mouse keeps the press point while the button is held (seen under Xvfb);
            // SDL's mouse state for the window follows the pointer.
            int x, y;
            SDL_GetMouseState(out x, out y);
            Vector2 position = new Vector2(x, y);
            bool down = mouse.LeftButton == ButtonState.Pressed;
            if (down && !fingerDown)
            {
                Touch(TouchLocationState.Pressed, position);
            }
            else if (down && position != fingerPosition)
            {
                Touch(TouchLocationState.Moved, position);
            }
            else if (!down && fingerDown)
            {
                Touch(TouchLocationState.Released, position);
            }
            fingerDown = down;
            fingerPosition = position;
        }

        private static void Touch(TouchLocationState state, Vector2 position)
        {
            addTouchEvent.Invoke(null, new object[] { FingerId, state, position });
        }

        /// <summary>
        /// The button set now is seen from the next frame on, so a press of Escape gives exactly
        /// one frame with Back pressed.
        /// </summary>
        private void FeedBackKey()
        {
            bool escape = Keyboard.GetState().IsKeyDown(Keys.Escape);
            if (backPressed)
            {
                SetBackButton(0);
                backPressed = false;
            }
            else if (escape && !escapeDown)
            {
                PressBack();
            }
            escapeDown = escape;
        }

        /// <summary>
        /// Presses the Back key for one frame.
        /// </summary>
        internal void PressBack()
        {
            SetBackButton(1);
            backPressed = true;
        }

        /// <summary>
        /// SDL publishes a virtual button's state when the joystick is updated; doing it at once
        /// keeps a press and its release apart when several updates run in one frame.
        /// </summary>
        private void SetBackButton(byte value)
        {
            SDL_JoystickSetVirtualButton(backKeyJoystick, BackButton, value);
            SDL_JoystickUpdate();
        }

        [DllImport("SDL2")]
        private static extern uint SDL_GetMouseState(out int x, out int y);

        [DllImport("SDL2")]
        private static extern void SDL_JoystickUpdate();

        [DllImport("SDL2")]
        private static extern int SDL_JoystickAttachVirtual(int type, int naxes, int nbuttons, int nhats);

        [DllImport("SDL2")]
        private static extern Guid SDL_JoystickGetDeviceGUID(int deviceIndex);

        [DllImport("SDL2")]
        private static extern void SDL_JoystickGetGUIDString(Guid guid, byte[] pszGUID, int cbGUID);

        [DllImport("SDL2")]
        private static extern int SDL_GameControllerAddMapping(string mappingString);

        [DllImport("SDL2")]
        private static extern IntPtr SDL_JoystickOpen(int deviceIndex);

        [DllImport("SDL2")]
        private static extern int SDL_JoystickSetVirtualButton(IntPtr joystick, int button, byte value);
    }
}
