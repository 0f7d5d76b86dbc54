// Stand-in for Xamarin.Forms.Forms and ExportRendererAttribute of Xamarin.Forms.Platform.Android,
// which needs the Android workload. Forms.Init does what the Android platform does for Xamarin.Forms
// here: Device.PlatformServices (runtime platform Android, work posted to the main thread, timers,
// the loaded assemblies), the device info of the 1080x1920 screen at density 3, the system
// resources, the renderers' registration, and alerts shown on the Screen.
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;
using AContext = Android.Content.Context;
using ABundle = Android.OS.Bundle;
using ADisplayMetrics = Android.Util.DisplayMetrics;

namespace Xamarin.Forms
{
    public static class Forms
    {
        public static AContext Context { get; private set; }

        /// <summary>
        /// Must run on the main thread: work for the main thread is posted to the
        /// SynchronizationContext found here.
        /// </summary>
        public static void Init(AContext activity, ABundle bundle)
        {
            var mainContext = SynchronizationContext.Current;
            if (mainContext == null)
                throw new InvalidOperationException("Forms.Init must run on the main thread, which carries a SynchronizationContext.");

            Context = activity;
            Device.PlatformServices = new AndroidPlatformServices(mainContext, Thread.CurrentThread);
            Device.Info = new AndroidDeviceInfo(activity.Resources.DisplayMetrics);
            // The idiom is always Phone in this stub, unlike Xamarin.Forms on Android, which picks
            // Tablet on wide screens.
            Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.Register<ISystemResourcesProvider, SystemResourcesProvider>();
            Registrar.RegisterAll(new[] { typeof(ExportRendererAttribute) });
            Screen.Listen();
        }
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportRendererAttribute : HandlerAttribute
    {
        public ExportRendererAttribute(Type handler, Type target) : base(handler, target)
        {
        }
    }

    sealed class AndroidPlatformServices : IPlatformServices
    {
        readonly SynchronizationContext mainContext;
        readonly Thread mainThread;

        public AndroidPlatformServices(SynchronizationContext mainContext, Thread mainThread)
        {
            this.mainContext = mainContext;
            this.mainThread = mainThread;
        }

        public bool IsInvokeRequired { get { return Thread.CurrentThread != mainThread; } }

        public string RuntimePlatform { get { return Device.Android; } }

        /// <summary>
        /// Always Light in this stub, unlike Xamarin.Forms on Android, which reports Dark when the
        /// device is in night mode.
        /// </summary>
        public OSAppTheme RequestedTheme { get { return OSAppTheme.Light; } }

        public void BeginInvokeOnMainThread(Action action)
        {
            mainContext.Post(_ => action(), null);
        }

        /// <summary>
        /// Runs the callback on the main thread after each interval while it returns true.
        /// </summary>
        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Task.Delay(interval).ContinueWith(_ => BeginInvokeOnMainThread(() =>
            {
                if (callback())
                    StartTimer(interval, callback);
            }));
        }

        public Ticker CreateTicker()
        {
            return new MainThreadTicker(this);
        }

        public Assembly[] GetAssemblies()
        {
            return AppDomain.CurrentDomain.GetAssemblies();
        }

        public string GetHash(string input)
        {
            return GetMD5Hash(input);
        }

        public string GetMD5Hash(string input)
        {
            using (var md5 = MD5.Create())
                return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(input)).Select(b => b.ToString("x2")));
        }

        /// <summary>
        /// Android's default text sizes, in scaled pixels.
        /// </summary>
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: return 14;
                case NamedSize.Medium: return 17;
                case NamedSize.Large: return 22;
                case NamedSize.Body: return 16;
                case NamedSize.Caption: return 12;
                case NamedSize.Header: return 96;
                case NamedSize.Title: return 24;
                case NamedSize.Subtitle: return 16;
                default: return 14;
            }
        }

        public Color GetNamedColor(string name)
        {
            return Color.Default;
        }

        public async Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
        {
            using (var client = new HttpClient())
            {
                var response = await client.GetAsync(uri, cancellationToken).ConfigureAwait(false);
                response.EnsureSuccessStatusCode();
                return await response.Content.ReadAsStreamAsync().ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Nothing is rendered, so no view has a native size.
        /// </summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
        {
            return new SizeRequest(Size.Zero);
        }

        /// <summary>
        /// Throws in this stub, unlike Xamarin.Forms on Android, which returns the app's isolated
        /// storage.
        /// </summary>
        public IIsolatedStorageFile GetUserStoreForApplication()
        {
            throw new NotSupportedException("No isolated storage on this stand-in.");
        }

        /// <summary>
        /// Throws here, whereas Xamarin.Forms on Android opens the URI with a view intent.
        /// </summary>
        public void OpenUriAction(Uri uri)
        {
            throw new NotSupportedException("No browser on this stand-in.");
        }

        /// <summary>
        /// Throws here, whereas Xamarin.Forms on Android finishes the activity.
        /// </summary>
        public void QuitApplication()
        {
            throw new NotSupportedException("The stand-in's activity cannot be finished.");
        }

        /// <summary>
        /// Animation frames: about 60 a second, each sent on the main thread.
        /// </summary>
        sealed class MainThreadTicker : Ticker
        {
            readonly AndroidPlatformServices services;
            Timer timer;

            public MainThreadTicker(AndroidPlatformServices services)
            {
                this.services = services;
            }

            protected override void EnableTimer()
            {
                // Frames come from a 16 ms timer in this stub, rather than the animator that
                // drives Xamarin.Forms ticks on Android.
                timer = new Timer(_ => services.BeginInvokeOnMainThread(() => SendSignals()), null, 16, 16);
            }

            protected override void DisableTimer()
            {
                timer?.Dispose();
                timer = null;
            }
        }
    }

    sealed class AndroidDeviceInfo : DeviceInfo
    {
        readonly ADisplayMetrics metrics;

        public AndroidDeviceInfo(ADisplayMetrics metrics)
        {
            this.metrics = metrics;
        }

        public override Size PixelScreenSize { get { return new Size(metrics.WidthPixels, metrics.HeightPixels); } }

        public override Size ScaledScreenSize { get { return new Size(metrics.WidthPixels / metrics.Density, metrics.HeightPixels / metrics.Density); } }

        public override double ScalingFactor { get { return metrics.Density; } }
    }

    sealed class SystemResourcesProvider : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources()
        {
            return new ResourceDictionary();
        }
    }
}
