// Stand-in for the YandexMetrica analytics SDK, an outside service: it keeps the config it was
// given and sends nothing.
namespace YandexMetricaPCL
{
    public class YandexMetricaConfig
    {
        public YandexMetricaConfig(string apiKey)
        {
            ApiKey = apiKey;
        }

        public string ApiKey { get; }
        public bool TrackLocationEnabled { get; set; }
        public bool CollectInstalledApps { get; set; }
    }
}

namespace YandexMetricaAndroid
{
    public static class YandexMetricaImplementation
    {
        public static YandexMetricaPCL.YandexMetricaConfig Config { get; private set; }

        public static void Activate(Android.Content.Context context, YandexMetricaPCL.YandexMetricaConfig config, Android.App.Application application)
        {
            Config = config;
        }
    }
}
