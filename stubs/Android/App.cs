// Stand-in for Android.App of Mono.Android, which needs the Android workload.
using System;
using Android.Content;
using Android.Content.PM;
using Android.OS;

namespace Android.App
{
    /// <summary>
    /// Marks an activity; the one with MainLauncher is the one the device starts.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Theme { get; set; }
        public string Icon { get; set; }
        public bool MainLauncher { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
    }

    public class Application : Context
    {
    }

    public class Activity : Context
    {
        public Application Application { get; } = new Application();

        /// <summary>
        /// Called by the device, on its main thread, when the activity starts.
        /// </summary>
        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        /// <summary>
        /// Nothing is drawn here, so a theme changes nothing.
        /// </summary>
        public virtual void SetTheme(int resid)
        {
        }
    }
}
