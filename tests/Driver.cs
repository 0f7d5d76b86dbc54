/*
 * A static fixture that every test shares. On first use it picks a free loopback port, moves the
 * app's home folder to a temporary directory, writes the tracker data and starts capturing
 * standard output. Launch resets the tracker, connectivity, view method and saved files before
 * each start of the app. The helpers that touch the UI run their work inside Host.Device.Run.
 * Output copies everything written to the console and splits it into lines, which tests read
 * through Mark and LinesSince. Because the server, the config and the captured output are shared,
 * the assembly attribute makes the tests run one at a time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Core.Droid.Helpers;
using Core.Models;
using Newtonsoft.Json;
using Plugin.Connectivity;
using TrackerMobile;
using Xamarin.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// The test at the device: the tracker replacement on a free port with data written relative
    /// to today, the app's home folder in a temporary directory, every line written to standard
    /// output kept, and the app launched through MainActivity on the Android stand-in.
    /// </summary>
    static class Driver
    {
        /// <summary>
        /// Today is read once, so the written data and every expected value use the same day.
        /// </summary>
        public static readonly DateTime Today = DateTime.Today;
        /// <summary>
        /// This is the first day of the previous month. For example, 15 March: AddDays(-14) gives 1
        /// March, and AddMonths(-1) gives 1 February.
        /// </summary>
        public static readonly DateTime PreviousMonth = Today.AddDays(1 - Today.Day).AddMonths(-1);
        public static readonly string Url;
        static readonly string dataFile;
        static readonly Output output = new Output(Console.Out);
        static TrackerServer.Server server;

        static Driver()
        {
            // Binding to port 0 makes the OS choose a free port. The listener is then stopped so
            // the tracker can bind that port later.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            var home = Directory.CreateTempSubdirectory("tracker-home").FullName;
            // Redirecting HOME puts the app's Personal folder, and with it the saved credentials
            // and files, inside the temporary directory.
            Environment.SetEnvironmentVariable("HOME", home);
            Environment.SetEnvironmentVariable("TRACKER_BASE_URL", Url);
            dataFile = Path.Combine(home, "tracker.json");
            // Event times are written relative to Today, so the data always includes today and the
            // previous month.
            File.WriteAllText(dataFile, JsonConvert.SerializeObject(Data()));
            // Console output is captured only after setup, so every later line written by the app
            // and the tracker goes into output.Lines.
            Console.SetOut(output);
        }

        static object Data()
        {
            // Formats a local timestamp, for example "2024-03-15T08:30:00".
            string At(DateTime day, string time) => day.ToString("yyyy-MM-dd") + "T" + time + ":00";
            object In(int person, DateTime day, string time, int site) => new { person, time = At(day, time), site, entry = true };
            object Out(int person, DateTime day, string time, int site) => new { person, time = At(day, time), site, entry = false };
            return new
            {
                people = new[]
                {
                    new { id = 1, name = "Админов Андрей", login = "admin", password = "adm-pass", admin = true, start = "09:00" },
                    new { id = 2, name = "Иванов Иван", login = "ivanov", password = "iv-pass", admin = false, start = "09:00" },
                    new { id = 3, name = "Петрова Мария", login = "petrova", password = "pe-pass", admin = false, start = "10:00" },
                },
                events = new[]
                {
                    In(1, Today, "08:30", 179), Out(1, Today, "08:45", 179),
                    In(2, Today, "08:00", 179), Out(2, Today, "12:00", 179), In(2, Today, "13:00", 179),
                    In(3, Today, "09:55", 181),
                    In(2, PreviousMonth.AddDays(9), "09:20", 181), Out(2, PreviousMonth.AddDays(9), "18:00", 181),
                },
                holidays = new string[0],
                passes = new[] { new { id = 1, name = "Пропуск В" }, new { id = 2, name = "Пропуск А" }, new { id = 3, name = "Пропуск Б" } },
                holdings = new[] { new { pass = 3, person = 3, date = Today.ToString("yyyy-MM-dd") } },
            };
        }

        /// <summary>
        /// Launches the app as after a process start: the tracker replacement restarted on its data
        /// (its tokens dropped), the device online, the saved credentials those given, if any.
        /// </summary>
        public static void Launch(string login = null, string password = null)
        {
            // Lets the previous launch's requests finish first, so restarting the tracker does not
            // cut them short.
            Settle();
            StartServer();
            CrossConnectivity.Current = new Connectivity();
            // A test may change the view method, so it is put back to 6 on every launch.
            Config.Instance.ViewMethod = 6;
            var folder = Environment.GetFolderPath(Environment.SpecialFolder.Personal, Environment.SpecialFolderOption.Create);
            // Deletes every file in the Personal folder, so nothing saved by an earlier launch
            // carries over.
            foreach (var file in Directory.GetFiles(folder))
                File.Delete(file);
            if (login != null)
                new AccountStore().Save(Constants.UserCredsKey, new IdentityModel { UserName = login, Password = password }, Constants.ServiceId);
            // Collects and finalizes objects left from the previous launch before the new start.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            Host.Device.Start();
        }

        /// <summary>
        /// Waits until the last launch has made no call for half a second, so that stopping the
        /// tracker cuts none short.
        /// </summary>
        static void Settle()
        {
            int mark;
            do
            {
                // Each round watches a new half-second window and repeats as long as any GET or
                // POST line appeared in it.
                mark = Mark;
                System.Threading.Thread.Sleep(500);
            }
            while (LinesSince(mark).Any(l => l.StartsWith("GET ") || l.StartsWith("POST ")));
        }

        public static void StartServer()
        {
            // Stopping first frees the port and drops the tokens issued by the earlier tracker.
            StopServer();
            server = TrackerServer.Server.Start(Url + "/", dataFile);
        }

        public static void StopServer()
        {
            server?.Stop();
            server = null;
        }

        public static T WaitPage<T>() where T : Page
        {
            // On timeout the failure message names the page actually shown.
            Assert.True(Host.Device.WaitFor(() => Host.Device.Page is T), "shown: " + Host.Device.Page);
            return (T)Host.Device.Page;
        }

        public static void WaitFor(Func<bool> condition, string what)
        {
            Assert.True(Host.Device.WaitFor(condition), what);
        }

        /// <summary>
        /// Polls off the main thread, for conditions that call the tracker themselves.
        /// </summary>
        public static void Poll(Func<bool> condition, string what)
        {
            var watch = System.Diagnostics.Stopwatch.StartNew();
            // The condition runs on the calling thread, checked every 50 ms. The test fails if it
            // is still false after 10 seconds.
            while (!condition())
            {
                Assert.True(watch.Elapsed < TimeSpan.FromSeconds(10), what);
                System.Threading.Thread.Sleep(50);
            }
        }

        public static T Find<T>(Element root, Func<T, bool> where = null) where T : Element
        {
            // Walks all descendants of root on the device thread and returns the first T that
            // passes the filter, or null if none does.
            return Host.Device.Run(() => ((IElementController)root).Descendants().OfType<T>().FirstOrDefault(where ?? (_ => true)));
        }

        public static List<T> Items<T>(ListView list)
        {
            // A list with no ItemsSource yields an empty list, so count-based waits keep polling
            // instead of throwing.
            return Host.Device.Run(() => list.ItemsSource?.Cast<T>().ToList() ?? new List<T>());
        }

        public static void Search(Page page, string text)
        {
            Host.Device.Run(() => Find<SearchBar>(page).Text = text);
        }

        public static void Press(Button button)
        {
            Host.Device.Run(() => ((IButtonController)button).SendClicked());
        }

        public static void Select(ListView list, Func<object, bool> item)
        {
            // Setting SelectedItem starts the app's selection handling. First throws if no item
            // matches.
            Host.Device.Run(() => list.SelectedItem = list.ItemsSource.Cast<object>().First(item));
        }

        public static Button SwitcherButton(Page page, string name)
        {
            // Finds the first Switcher on the page, then its named button: LeftButton, TitleButton
            // or RightButton.
            return Host.Device.Run(() => Find<Core.Views.Switcher>(page).FindByName<Button>(name));
        }

        /// <summary>
        /// Admin tools, temporary passes, the person: the set pass page, its passes loaded.
        /// </summary>
        public static TrackerMobile.SetPassPage OpenSetPass(string name)
        {
            WaitPage<TrackerMobile.MainAdminPage>();
            SelectMenu("Администрирование");
            Select(Find<ListView>(WaitPage<TrackerMobile.AdminUtilsPage>()), _ => true);
            var people = Find<ListView>(WaitPage<TrackerMobile.TemporaryPassesPage>());
            // All three people must load before one can be selected by name.
            WaitFor(() => Items<PersonWithPass>(people).Count == 3, "people with passes");
            Select(people, p => ((PersonWithPass)p).name == name);
            var page = WaitPage<TrackerMobile.SetPassPage>();
            // The picker fills from the tracker, so the page is returned only after it has
            // options.
            WaitFor(() => Find<Picker>(page).Items.Count > 0, "the free passes");
            return page;
        }

        public static Page Master => Host.Device.Run(() => ((MasterDetailPage)Host.Device.MainPage).Master);

        public static void SelectMenu(string text)
        {
            Select(Find<ListView>(Master), item => ((TrackerMobile.MenuItem)item).MenuText == text);
        }

        /// <summary>
        /// Picks a date as the picker's dialog does: the date set, then the picker loses focus.
        /// </summary>
        public static void PickDate(DatePicker picker, DateTime date)
        {
            Host.Device.Run(() =>
            {
                var controller = (IElementController)picker;
                // SetValueFromRenderer can set the read-only IsFocused key. The date is set
                // between gaining and losing focus, as a real dialog does.
                controller.SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, true);
                controller.SetValueFromRenderer(DatePicker.DateProperty, date);
                controller.SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, false);
            });
        }

        /// <summary>
        /// The number of complete lines so far. A later LinesSince(Mark) returns only lines written
        /// after this point.
        /// </summary>
        public static int Mark => output.Lines.Count;

        public static List<string> LinesSince(int mark)
        {
            // Copies under the same lock Output.Write takes, so the copy never sees the list while
            // a line is being added.
            lock (output.Lines)
                return output.Lines.Skip(mark).ToList();
        }

        public static void WaitLine(int mark, Func<string, bool> line, string what)
        {
            WaitFor(() => LinesSince(mark).Any(line), what + "; lines: " + string.Join(" | ", LinesSince(mark)));
        }

        sealed class Output : TextWriter
        {
            readonly TextWriter inner;
            readonly StringBuilder line = new StringBuilder();
            public readonly List<string> Lines = new List<string>();

            public Output(TextWriter inner)
            {
                this.inner = inner;
            }

            public override Encoding Encoding => inner.Encoding;

            /// <summary>
            /// TextWriter's other Write overloads pass their characters here one at a time, so all
            /// console text is captured. A line becomes visible only when its newline arrives.
            /// </summary>
            public override void Write(char value)
            {
                // Every character still goes to the real console, outside the lock.
                inner.Write(value);
                lock (Lines)
                {
                    if (value == '\n')
                    {
                        // The trailing carriage return is removed, so "\r\n" and "\n" endings give
                        // the same line.
                        Lines.Add(line.ToString().TrimEnd('\r'));
                        line.Clear();
                    }
                    else
                        line.Append(value);
                }
            }
        }
    }
}
