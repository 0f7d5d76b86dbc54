// Stands in for the Android device: it starts the app's MainLauncher activity as Android does
// (OnCreate on the main thread) and lets whoever is at the device (a test) act on the main thread,
// see the page shown and answer the pending alert. The screen itself is the stand-in's
// Xamarin.Forms.Platform.Android.Screen, which writes the screen lines.
using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using Android.App;
using Android.OS;
using Xamarin.Forms.Platform.Android;

namespace Host
{
    public static class Device
    {
        static readonly object gate = new object();
        static MainThread mainThread;

        /// <summary>
        /// The started activity, or null before Start.
        /// </summary>
        public static Activity Activity { get; private set; }

        /// <summary>
        /// Launches the app: starts the main thread on the first call, creates the activity marked
        /// MainLauncher and runs its OnCreate there; returns once OnCreate has finished and
        /// rethrows what it threw.
        /// </summary>
        public static void Start()
        {
            lock (gate)
            {
                if (mainThread == null)
                    mainThread = new MainThread();
            }
            var type = AppDomain.CurrentDomain.GetAssemblies()
                .Concat(new[] { Assembly.Load("TrackerMobileDroid") })
                .Distinct()
                .SelectMany(GetTypes)
                .Single(t => typeof(Activity).IsAssignableFrom(t) && t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            var onCreate = typeof(Activity).GetMethod("OnCreate", BindingFlags.Instance | BindingFlags.NonPublic);
            Run(() =>
            {
                Activity = (Activity)Activator.CreateInstance(type);
                try
                {
                    onCreate.Invoke(Activity, new object[] { (Bundle)null });
                }
                catch (TargetInvocationException e)
                {
                    System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                }
            });
        }

        /// <summary>
        /// Runs the action on the main thread and waits for it; its exception is rethrown here.
        /// </summary>
        public static void Run(Action action) => Started.Run(action);

        /// <summary>
        /// Runs the function on the main thread and returns its result.
        /// </summary>
        public static T Run<T>(Func<T> func) => Started.Run(func);

        /// <summary>
        /// Xamarin.Forms.Application.Current.MainPage, read on the main thread.
        /// </summary>
        public static Xamarin.Forms.Page MainPage => Run(() => Xamarin.Forms.Application.Current?.MainPage);

        /// <summary>
        /// The page on the screen (inside navigation and master-detail pages), or null.
        /// </summary>
        public static Xamarin.Forms.Page Page => Screen.Page;

        /// <summary>
        /// The pending alert on top, or null.
        /// </summary>
        public static Alert Alert
        {
            get
            {
                var alert = Screen.Alert;
                return alert == null ? null : new Alert(alert);
            }
        }

        /// <summary>
        /// Checks the condition on the main thread until it holds or the timeout (default 10 s)
        /// passes; returns whether it held.
        /// </summary>
        public static bool WaitFor(Func<bool> condition, TimeSpan? timeout = null)
        {
            var watch = System.Diagnostics.Stopwatch.StartNew();
            var limit = timeout ?? TimeSpan.FromSeconds(10);
            while (!Run(condition))
            {
                if (watch.Elapsed > limit)
                    return false;
                Thread.Sleep(20);
            }
            return true;
        }

        static MainThread Started => mainThread ?? throw new InvalidOperationException("The device has not started.");

        static Type[] GetTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                return e.Types.Where(t => t != null).ToArray();
            }
        }
    }

    /// <summary>
    /// An alert waiting for a button.
    /// </summary>
    public sealed class Alert
    {
        readonly Xamarin.Forms.Internals.AlertArguments arguments;

        internal Alert(Xamarin.Forms.Internals.AlertArguments arguments)
        {
            this.arguments = arguments;
        }

        public string Title => arguments.Title;
        public string Message => arguments.Message;

        /// <summary>
        /// Null for a one-button alert.
        /// </summary>
        public string Accept => arguments.Accept;
        public string Cancel => arguments.Cancel;

        /// <summary>
        /// Presses Accept (true) or Cancel (false, also the only button of a one-button alert),
        /// on the main thread.
        /// </summary>
        public void Answer(bool accept) => Device.Run(() => Screen.Answer(arguments, accept));
    }
}
