// Stand-in for Android.Content of Mono.Android, which needs the Android workload.
namespace Android.Content
{
    public class Context
    {
    }
}
