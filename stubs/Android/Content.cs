// Stand-in for Android.Content, Android.Content.Res, Android.Content.PM and
// Android.Util.DisplayMetrics of Mono.Android, which need the Android workload. The screen is
// 1080x1920 pixels at density 3.
using System;
using Android.Content.Res;

namespace Android.Content
{
    public class Context
    {
        static readonly Resources resources = new Resources();
        static readonly AssetManager assets = new AssetManager();

        public virtual Resources Resources { get { return resources; } }

        public virtual AssetManager Assets { get { return assets; } }
    }
}

namespace Android.Content.Res
{
    public class Resources
    {
        public Android.Util.DisplayMetrics DisplayMetrics { get; } = new Android.Util.DisplayMetrics
        {
            WidthPixels = 1080,
            HeightPixels = 1920,
            Density = 3,
            ScaledDensity = 3
        };
    }

    /// <summary>
    /// The app's packaged assets; no asset is packaged here.
    /// </summary>
    public class AssetManager
    {
    }
}

namespace Android.Content.PM
{
    public enum ScreenOrientation
    {
        Portrait = 1
    }

    [Flags]
    public enum ConfigChanges
    {
        Orientation = 128,
        ScreenSize = 1024
    }
}

namespace Android.Util
{
    public class DisplayMetrics
    {
        public int WidthPixels { get; set; }
        public int HeightPixels { get; set; }
        public float Density { get; set; }
        public float ScaledDensity { get; set; }
    }
}
