// Stand-in for Android.Runtime of Mono.Android, which needs the Android workload: the id update
// that the generated Resource class calls. Ids here are the ones compiled in.
namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        public static void UpdateIdValues()
        {
        }
    }
}
