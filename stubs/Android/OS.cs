// Stand-in for Android.OS of Mono.Android, which needs the Android workload. The device reports
// Android 9 (API 28).
namespace Android.OS
{
    /// <summary>
    /// Saved activity state; a fresh start passes none.
    /// </summary>
    public class Bundle
    {
    }

    public enum BuildVersionCodes
    {
        IceCreamSandwichMr1 = 15,
        P = 28
    }

    public static class Build
    {
        public static class VERSION
        {
            public static BuildVersionCodes SdkInt { get { return BuildVersionCodes.P; } }
        }
    }
}
