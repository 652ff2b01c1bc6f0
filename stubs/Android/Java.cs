// Stand-in for Xamarin.Android's Java.Lang.Object and the namespaces Android.OS, Android.Util and
// Android.Runtime (not served by any registry). Bundle holds an activity's saved state; the host
// starts the game afresh, so it passes none.
namespace Java.Lang
{
    public class Object
    {
    }
}

namespace Android.OS
{
    public sealed class Bundle : Java.Lang.Object
    {
    }
}

namespace Android.Util
{
}

namespace Android.Runtime
{
}
