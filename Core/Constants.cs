/*
 * Holds the tracker host address as a shared compile-time string constant.
 */
using Polly;

namespace Core
{
    public class Constants
    {
        public const string TrackerHost = "http://tracker.example";
    }
}
