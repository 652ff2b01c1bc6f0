// Stand-in for the Android host's start of the app: Main creates the launcher activity and calls
// its OnCreate as Android would (a fresh start, no saved state). With --studio-server it runs the
// studio server stand-in instead (see stubs/StudioServer).
using System.Threading;

namespace Host
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            if (args.Length > 0 && args[0] == "--studio-server")
            {
                new Studio.StudioServer().Start();
                Thread.Sleep(Timeout.Infinite);
            }
            Shared.Activity1 activity = new Shared.Activity1();
            activity.PerformCreate(null);
        }
    }
}
