// Stand-in for the device screen that Xamarin.Forms.Platform.Android draws on: in place of drawing,
// it writes one line to standard output when a page is shown or an alert asks something, and
// keeps the pending alerts until they are answered. A page it shows is marked IsPlatformEnabled,
// as Android's platform marks a page it renders (until then Xamarin.Forms holds back the page's
// alerts).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
    public static class Screen
    {
        static readonly object gate = new object();
        static readonly List<AlertArguments> alerts = new List<AlertArguments>();
        static readonly ConditionalWeakTable<Page, object> watched = new ConditionalWeakTable<Page, object>();
        static bool listening;
        static Application application;
        static Page shown;

        /// <summary>
        /// The page on the screen: the MainPage, or for a navigation page its current page, for a
        /// master-detail page its detail's.
        /// </summary>
        public static Page Page
        {
            get { lock (gate) return shown; }
        }

        /// <summary>
        /// The alert on top, or null when none is pending.
        /// </summary>
        public static AlertArguments Alert
        {
            get { lock (gate) return alerts.Count == 0 ? null : alerts[alerts.Count - 1]; }
        }

        /// <summary>
        /// Presses a button of a pending alert: true for Accept, false for Cancel (the only button
        /// of a one-button alert). Call it on the main thread, where Android delivers taps.
        /// </summary>
        public static void Answer(AlertArguments alert, bool accept)
        {
            lock (gate)
            {
                if (!alerts.Remove(alert))
                    throw new InvalidOperationException("The alert is not pending.");
            }
            Console.WriteLine("alert answered: " + (accept ? alert.Accept : alert.Cancel));
            alert.SetResult(accept);
        }

        internal static void Listen()
        {
            lock (gate)
            {
                if (listening)
                    return;
                listening = true;
            }
            MessagingCenter.Subscribe<Page, AlertArguments>(gate, Page.AlertSignalName, (sender, alert) =>
            {
                lock (gate)
                    alerts.Add(alert);
                var buttons = alert.Accept == null ? alert.Cancel : alert.Accept + "/" + alert.Cancel;
                Console.WriteLine("alert: " + alert.Title + " | " + alert.Message + " [" + buttons + "]");
            });
        }

        internal static void Show(Application app)
        {
            lock (gate)
                application = app;
            app.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == nameof(Application.MainPage))
                    Update();
            };
            Update();
        }

        static void Update()
        {
            Application app;
            lock (gate)
                app = application;
            var page = Enable(app.MainPage);
            lock (gate)
            {
                if (page == shown)
                    return;
                shown = page;
            }
            if (page != null)
                Console.WriteLine("page: " + page.GetType().Name + " \"" + page.Title + "\"");
        }

        /// <summary>
        /// Marks the page and the pages it shows as rendered, and follows their changes; returns
        /// the page on the screen.
        /// </summary>
        static Page Enable(Page page)
        {
            if (page == null)
                return null;
            page.IsPlatformEnabled = true;
            if (page is NavigationPage || page is FlyoutPage)
            {
                bool added;
                lock (gate)
                {
                    added = !watched.TryGetValue(page, out _);
                    if (added)
                        watched.Add(page, null);
                }
                if (added)
                    page.PropertyChanged += OnContainerChanged;
            }

            if (page is NavigationPage navigation)
                return Enable(navigation.CurrentPage);
            if (page is FlyoutPage flyout)
            {
                Enable(flyout.Flyout);
                return Enable(flyout.Detail);
            }
            return page;
        }

        static void OnContainerChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(NavigationPage.CurrentPage) || e.PropertyName == nameof(FlyoutPage.Detail)
                || e.PropertyName == nameof(FlyoutPage.Flyout))
                Update();
        }
    }
}
