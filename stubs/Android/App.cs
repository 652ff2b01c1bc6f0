// Stand-in for Xamarin.Android's Android.App (not served by any registry): the activity and the
// alert dialog. There is one "UI thread" here, the game's thread: actions posted to it run when the
// device stand-in (Host.Device) runs a frame. A dialog is shown on the console (title, message,
// buttons); a line typed on standard input that equals a button's label presses that button.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Android.Content;
using Android.OS;
using Android.Views;

namespace Android.App
{
    /// <summary>
    /// The manifest entry of an activity: MainLauncher marks the one the launcher starts.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
    }

    public class Activity : Context
    {
        private static readonly ConcurrentQueue<Action> posted = new ConcurrentQueue<Action>();
        private static int uiThreadId = -1;

        public Window Window { get; } = new Window();

        /// <summary>
        /// Android calls this to create the activity (savedInstanceState is null on a fresh start).
        /// </summary>
        internal void PerformCreate(Bundle savedInstanceState)
        {
            OnCreate(savedInstanceState);
        }

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected virtual void OnResume()
        {
        }

        /// <summary>
        /// Runs the action at once on the game's thread, else queues it for the game's next frame.
        /// </summary>
        public void RunOnUiThread(Action action)
        {
            if (Environment.CurrentManagedThreadId == uiThreadId)
            {
                action();
            }
            else
            {
                posted.Enqueue(action);
            }
        }

        internal static void Post(Action action)
        {
            posted.Enqueue(action);
        }

        /// <summary>
        /// Called by the device stand-in each frame on the game's thread: runs what was queued
        /// before this call (actions queued meanwhile wait for the next frame).
        /// </summary>
        internal static void RunPosted()
        {
            uiThreadId = Environment.CurrentManagedThreadId;
            Action action;
            for (int count = posted.Count; count > 0 && posted.TryDequeue(out action); count--)
            {
                action();
            }
        }

        /// <summary>
        /// Android views are not drawn here; the game draws its own screen.
        /// </summary>
        public void AddContentView(View view, ViewGroup.LayoutParams @params)
        {
        }

        /// <summary>
        /// The opened app is shown as a console line; it is left at once, so the game comes back
        /// to the front (OnResume) on the next frame.
        /// </summary>
        public void StartActivity(Intent intent)
        {
            Console.WriteLine("[intent] " + intent);
            Post(OnResume);
        }
    }

    public class AlertDialog
    {
        private static readonly List<AlertDialog> open = new List<AlertDialog>();
        private static Thread reader;
        private static TextReader readerInput;

        private readonly List<KeyValuePair<string, EventHandler<DialogClickEventArgs>>> buttons;

        private AlertDialog(string title, string message, List<KeyValuePair<string, EventHandler<DialogClickEventArgs>>> buttons)
        {
            this.buttons = buttons;
            Console.WriteLine("[dialog] " + title);
            if (message != null)
            {
                Console.WriteLine("[dialog] " + message);
            }
            List<string> labels = buttons.ConvertAll(b => b.Key);
            Console.WriteLine("[dialog] buttons: " + string.Join(" | ", labels) + " (type a label and Enter)");
            lock (open)
            {
                open.Add(this);
                if (reader == null || !reader.IsAlive || readerInput != Console.In)
                {
                    TextReader input = Console.In;
                    readerInput = input;
                    reader = new Thread(() => ReadAnswers(input)) { IsBackground = true };
                    reader.Start();
                }
            }
        }

        /// <summary>
        /// Each line typed on standard input presses the button of that label on the newest open
        /// dialog that has one; the dialog closes and its handler runs on the game's thread. Lines
        /// typed before the first dialog wait for it; later ones with no dialog open are dropped.
        /// </summary>
        private static void ReadAnswers(TextReader input)
        {
            string line;
            while ((line = input.ReadLine()) != null)
            {
                string label = line.Trim();
                lock (open)
                {
                    for (int i = open.Count - 1; i >= 0; i--)
                    {
                        AlertDialog dialog = open[i];
                        int index = dialog.buttons.FindIndex(b => b.Key == label);
                        if (index >= 0)
                        {
                            open.RemoveAt(i);
                            EventHandler<DialogClickEventArgs> handler = dialog.buttons[index].Value;
                            Activity.Post(() => handler(dialog, new DialogClickEventArgs()));
                            break;
                        }
                    }
                }
            }
        }

        public class Builder
        {
            private string title;
            private string message;
            private readonly List<KeyValuePair<string, EventHandler<DialogClickEventArgs>>> buttons = new List<KeyValuePair<string, EventHandler<DialogClickEventArgs>>>();

            public Builder(Context context)
            {
            }

            public Builder SetTitle(string title)
            {
                this.title = title;
                return this;
            }

            public Builder SetMessage(string message)
            {
                this.message = message;
                return this;
            }

            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                buttons.Insert(0, new KeyValuePair<string, EventHandler<DialogClickEventArgs>>(text, handler));
                return this;
            }

            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                buttons.Add(new KeyValuePair<string, EventHandler<DialogClickEventArgs>>(text, handler));
                return this;
            }

            /// <summary>
            /// Every dialog of the game is not cancelable, so it is closed only by its buttons and
            /// the cancel listener is never called.
            /// </summary>
            public Builder SetCancelable(bool cancelable)
            {
                return this;
            }

            public Builder SetOnCancelListener(IDialogInterfaceOnCancelListener onCancelListener)
            {
                return this;
            }

            public AlertDialog Show()
            {
                return new AlertDialog(title, message, new List<KeyValuePair<string, EventHandler<DialogClickEventArgs>>>(buttons));
            }
        }
    }
}
