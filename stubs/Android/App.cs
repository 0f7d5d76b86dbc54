// Stand-in for Android.App of Mono.Android, which needs the Android workload.
using Android.Content;

namespace Android.App
{
    public class Application : Context
    {
    }

    public class Activity : Context
    {
        public Application Application { get; } = new Application();
    }
}
