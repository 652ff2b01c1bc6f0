// Stand-in for Xamarin.Android's Android.Content, Android.Content.PM, Android.Content.Res and
// Android.Net (not served by any registry): the context of the app, intents and the package manager
// that answers which app opens an intent. Here every intent is opened by the host, which prints it
// (Activity.StartActivity). Assets are read from the "Assets" folder beside the program.
using System;
using System.Collections.Generic;
using System.IO;
using Android.Content.PM;
using Android.Content.Res;

namespace Android.Content
{
    public class Context : Java.Lang.Object
    {
        private readonly PackageManager packageManager = new PackageManager();
        private readonly AssetManager assets = new AssetManager();

        public Context ApplicationContext
        {
            get { return this; }
        }

        public string PackageName
        {
            get { return typeof(Context).Assembly.GetName().Name.ToLowerInvariant(); }
        }

        public PackageManager PackageManager
        {
            get { return packageManager; }
        }

        public AssetManager Assets
        {
            get { return assets; }
        }
    }

    public class Intent : Java.Lang.Object
    {
        public const string ActionView = "android.intent.action.VIEW";

        private readonly string action;
        private readonly Android.Net.Uri uri;

        public Intent(string action, Android.Net.Uri uri)
        {
            this.action = action;
            this.uri = uri;
        }

        public override string ToString()
        {
            return "Intent { act=" + action + " dat=" + uri + " }";
        }
    }

    public class DialogClickEventArgs : EventArgs
    {
    }

    public interface IDialogInterface
    {
    }

    public interface IDialogInterfaceOnCancelListener
    {
        void OnCancel(IDialogInterface dialog);
    }
}

namespace Android.Content.PM
{
    public enum PackageInfoFlags
    {
    }

    public class ResolveInfo : Java.Lang.Object
    {
    }

    public class PackageManager : Java.Lang.Object
    {
        /// <summary>
        /// The host opens every intent (it prints it), so one activity answers each.
        /// </summary>
        public IList<ResolveInfo> QueryIntentActivities(Intent intent, PackageInfoFlags flags)
        {
            return new List<ResolveInfo> { new ResolveInfo() };
        }
    }
}

namespace Android.Content.Res
{
    public class AssetManager : Java.Lang.Object
    {
        public Stream Open(string fileName)
        {
            return File.OpenRead(Path.Combine(AppContext.BaseDirectory, "Assets", fileName));
        }
    }
}

namespace Android.Net
{
    public class Uri : Java.Lang.Object
    {
        private readonly string uriString;

        private Uri(string uriString)
        {
            this.uriString = uriString;
        }

        public static Uri Parse(string uriString)
        {
            return new Uri(uriString);
        }

        public override string ToString()
        {
            return uriString;
        }
    }
}
