// Stand-in for Xamarin.Android's Android.Views and Android.Widget (not served by any registry):
// the window, views and the linear layout the ad banner is put in. Android views are not drawn
// here (the game draws its own screen), so views only keep their visibility and children.
using System;
using System.Collections.Generic;
using Android.Content;

namespace Android.Views
{
    public enum ViewStates
    {
        Visible = 0,
        Invisible = 4
    }

    [Flags]
    public enum SystemUiFlags
    {
        LowProfile = 1,
        HideNavigation = 2,
        Fullscreen = 4,
        ImmersiveSticky = 4096
    }

    [Flags]
    public enum StatusBarVisibility
    {
    }

    [Flags]
    public enum GravityFlags
    {
        Center = 17,
        Bottom = 80
    }

    public class Window : Java.Lang.Object
    {
        public View DecorView { get; } = new View();
    }

    public class View : Java.Lang.Object
    {
        public ViewStates Visibility { get; set; }

        public StatusBarVisibility SystemUiVisibility { get; set; }
    }

    public class ViewGroup : View
    {
        private readonly List<View> children = new List<View>();

        public void AddView(View child)
        {
            children.Add(child);
        }

        public void RemoveAllViews()
        {
            children.Clear();
        }

        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;

            public LayoutParams(int width, int height)
            {
            }
        }
    }
}

namespace Android.Widget
{
    using Android.Views;

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context)
        {
        }

        public void SetHorizontalGravity(GravityFlags horizontalGravity)
        {
        }

        public void SetVerticalGravity(GravityFlags verticalGravity)
        {
        }

        public new class LayoutParams : ViewGroup.LayoutParams
        {
            public LayoutParams(int width, int height)
                : base(width, height)
            {
            }
        }
    }
}
