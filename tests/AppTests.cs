/*
 * End-to-end tests that start the app the way a process start would, then act on its screens and
 * check the results. Each test begins with Launch, which restarts the tracker replacement and
 * saves any credentials given. The test then waits for a page through Host.Device, changes
 * controls or runs commands inside Host.Device.Run, and checks view model state or the lines the
 * app and the tracker wrote to standard output. The expected values follow from the data Driver
 * writes relative to today, so each check can be traced back to that data.
 */
using System;
using System.Linq;
using Core;
using Plugin.Connectivity;
using Constants = TrackerMobile.Constants;
using Core.Models;
using Core.Views;
using OxyPlot;
using OxyPlot.Series;
using OxyPlot.Xamarin.Forms;
using TrackerMobile;
using Xamarin.Forms;
using Xunit;
using static Tests.Driver;

namespace Tests
{
    /// <summary>
    /// What the app does, run as the program runs: launched through MainActivity, against the
    /// tracker replacement.
    /// </summary>
    public class AppTests
    {
        /// <summary>
        /// The expected switcher title comes from the app's own month formatter, so the check holds
        /// whatever month and year the test runs in.
        /// </summary>
        static string MonthTitle(DateTime date) => DateTimeHelper.GetMonthNameWithYear(date);

        [Fact]
        public void StartShowsLoginWithoutSavedCredentialsAndTheMainScreenWithThem()
        {
            // With no saved credentials the app must stop at the login page.
            Launch();
            Assert.IsType<LoginViewPage>(Host.Device.Page);

            // A second Launch in the same test resets state and saves these credentials before the
            // start, so the app goes past login without any typing.
            Launch("ivanov", "iv-pass");
            WaitPage<MainUserPage>();
            Assert.IsType<MasterDetailPage>(Host.Device.MainPage);
            // The logger's list is enumerated while holding its own lock. The check shows that
            // reaching the main screen called the overall endpoint at the tracker URL.
            lock (Core.Logging.Logger.Logs)
                Assert.Contains(Core.Logging.Logger.Logs, l => l.Contains("CALLING : " + Url + "/api/overall/"));
        }

        [Fact]
        public void LoginRefusesEmptyFieldsShowsTheServersErrorAndOpensTheMainScreen()
        {
            Launch();
            // The login model and its Entry fields are read on the device thread. The asserts
            // below rely on the first Entry being the user name and the second the password.
            var login = (LoginViewModel)Host.Device.Page.BindingContext;
            var entries = Host.Device.Run(() => ((IElementController)Host.Device.Page).Descendants().OfType<Entry>().ToList());
            // Output is marked here so the check below covers only the two empty-field attempts
            // and shows that neither sent a POST.
            var mark = Mark;
            Host.Device.Run(() => login.LoginCommand.Execute(null));
            Assert.Equal("Please enter a valid username.", login.ErrorMessage);
            Host.Device.Run(() => entries[0].Text = "ivanov");
            Host.Device.Run(() => login.LoginCommand.Execute(null));
            Assert.Equal("Please enter a valid password.", login.ErrorMessage);
            Assert.DoesNotContain(LinesSince(mark), l => l.StartsWith("POST"));

            Host.Device.Run(() => entries[1].Text = "wrong");
            Host.Device.Run(() => login.LoginCommand.Execute(null));
            // The refusal comes back from the tracker asynchronously, so the test waits for the
            // server's message instead of asserting at once.
            WaitFor(() => login.ErrorMessage == "Неверное имя пользователя или пароль.", "error: " + login.ErrorMessage);

            Host.Device.Run(() => entries[1].Text = "iv-pass");
            Host.Device.Run(() => login.LoginCommand.Execute(null));
            WaitPage<MainUserPage>();
            // A successful login stores the user name in the account store under the credentials
            // key.
            Assert.Equal("ivanov", App.Instance.AccountStore.Get<IdentityModel>(Constants.UserCredsKey, Constants.ServiceId).UserName);
        }

        [Fact]
        public void UserMainScreenDrawsTheMonthAndSwitchesMonths()
        {
            Launch("ivanov", "iv-pass");
            var page = WaitPage<MainUserPage>();
            // The graph fills in after the month loads, so the test waits for its three series
            // before reading any points.
            WaitFor(() => Find<PlotView>(page)?.Model?.Series.Count == 3, "the graph's three series");
            var points = Host.Device.Run(() => Find<PlotView>(page).Model.Series.Cast<DataPointSeries>().SelectMany(s => s.Points).ToList());
            // Today ivanov came in at 08:00, left at 12:00 and came back at 13:00. The closed span
            // 08:00–12:00 gives 4 hours, so a point (today, 4) is expected.
            Assert.Contains(new DataPoint(Today.Day, 4), points);

            var title = SwitcherButton(page, "TitleButton");
            Assert.Equal(MonthTitle(Today), title.Text);
            // The current month is the latest one, so the right arrow starts disabled.
            Assert.False(SwitcherButton(page, "RightButton").IsEnabled);
            Press(SwitcherButton(page, "LeftButton"));
            WaitFor(() => title.Text == MonthTitle(PreviousMonth), "previous month: " + title.Text);
            var days = Items<Day>(Find<ListView>(page));
            // On day 10 of the previous month ivanov was in from 09:20 to 18:00, which gives 8 h
            // 40 min, shown as "08:40".
            Assert.Equal("08:40", days.Single(d => d.day == 10).summaryResult);
            Assert.True(SwitcherButton(page, "RightButton").IsEnabled);
        }

        [Fact]
        public void MonthPageListsDaysOpensADayAndPicksAnotherMonth()
        {
            Launch("ivanov", "iv-pass");
            var main = WaitPage<MainUserPage>();
            WaitFor(() => SwitcherButton(main, "TitleButton").Text == MonthTitle(Today), "month switcher");
            Press(SwitcherButton(main, "TitleButton"));
            var page = WaitPage<MonthDetailPage>();
            var list = Find<ListView>(page);
            // The month page lists one row per day up to today. The last row is today, which has
            // the same 4 hours as the graph.
            WaitFor(() => Items<Day>(list).Count == Today.Day, "this month's days");
            Assert.Equal("04:00", Items<Day>(list).Last().summaryResult);

            Press(Find<Button>(page));
            // Picking day 10 of the previous month switches the page to that whole month. The list
            // then has as many rows as that month has days.
            PickDate(page.FindByName<DatePicker>("Calendar"), PreviousMonth.AddDays(9));
            WaitFor(() => Items<Day>(list).Count == DateTime.DaysInMonth(PreviousMonth.Year, PreviousMonth.Month), "previous month's days");
            Assert.Equal(MonthTitle(PreviousMonth), page.Title);

            // A cell is built straight from the list's template with a fixed leap day, to check
            // how its label shows the day with the month name.
            var cell = Host.Device.Run(() => (ViewCell)list.ItemTemplate.CreateContent());
            Host.Device.Run(() => cell.BindingContext = new Day { dateTime = new DateTime(2024, 2, 29), summaryResult = "08:00" });
            Assert.Equal("29 февраля", Find<Label>(cell.View).Text);

            Select(list, d => ((Day)d).day == 10);
            var day = WaitPage<DayDetailsPage>();
            // Day 10 of the previous month has two events for ivanov: the entry and the exit.
            WaitFor(() => Items<DayEvent>(Find<ListView>(day)).Count == 2, "the day's events");
        }

        [Fact]
        public void DayPageShowsTheDaysEventsAndPicksAnotherDay()
        {
            Launch("ivanov", "iv-pass");
            var main = WaitPage<MainUserPage>();
            var days = Find<ListView>(main);
            WaitFor(() => Items<Day>(days).Count == Today.Day, "the days list");
            Select(days, d => ((Day)d).day == Today.Day);
            var page = WaitPage<DayDetailsPage>();
            var list = Find<ListView>(page);
            WaitFor(() => Items<DayEvent>(list).Count == 3, "today's events");
            // Today's events in time order: entry 08:00, exit 12:00, entry 13:00.
            Assert.Equal(new[] { "08:00", "12:00", "13:00" }, Items<DayEvent>(list).Select(e => e.dateEvent));
            Assert.Equal(DateTimeHelper.GetFullDateName(Today), page.Title);

            Press(Find<Button>(page));
            PickDate(page.FindByName<DatePicker>("Calendar"), PreviousMonth.AddDays(9));
            // After a date is picked, the title changes to that day's full name. The list then
            // holds that day's two events.
            WaitFor(() => page.Title == DateTimeHelper.GetFullDateName(PreviousMonth.AddDays(9)), "the picked day: " + page.Title);
            Assert.Equal(new[] { "09:20", "18:00" }, Items<DayEvent>(list).Select(e => e.dateEvent));
        }

        [Fact]
        public void AdminSeesEveryoneSortedSearchesSwitchesMonthsAndOpensAPerson()
        {
            Launch("admin", "adm-pass");
            var page = WaitPage<MainAdminPage>();
            var list = Find<ListView>(page);
            WaitFor(() => Items<Person>(list).Count == 3, "everyone");
            // All three people in the data, in this expected order.
            Assert.Equal(new[] { "Админов Андрей", "Иванов Иван", "Петрова Мария" }, Items<Person>(list).Select(p => p.personName));

            // The lower-case query "петр" must still match "Петрова Мария".
            Search(page, "петр");
            WaitFor(() => Items<Person>(list).Count == 1, "search");
            Assert.Equal("Петрова Мария", Items<Person>(list)[0].personName);

            Press(SwitcherButton(page, "LeftButton"));
            WaitFor(() => SwitcherButton(page, "TitleButton").Text == MonthTitle(PreviousMonth), "previous month");

            Select(list, p => ((Person)p).personName == "Петрова Мария");
            // Selecting a person opens the user main screen for that person. Its view model loads
            // the person's info asynchronously, so the test waits for it.
            var person = WaitPage<MainUserPage>();
            WaitFor(() => ((MainUserViewModel)person.BindingContext).MyPersonInfo?.personName == "Петрова Мария", "the person's screen");
        }

        [Fact]
        public void WhoWherePicksASiteSearchesAndRefreshes()
        {
            Launch("ivanov", "iv-pass");
            WaitPage<MainUserPage>();
            SelectMenu("Кто где?");
            var page = WaitPage<WhoWherePage>();
            var list = Find<ListView>(page);
            // The picker starts on site 179. There, person 1 entered and left and ivanov
            // re-entered at 13:00, so only ivanov is present.
            Host.Device.Run(() => list.BeginRefresh());
            WaitFor(() => Items<PersonLocation>(list).Select(p => p.personName).SequenceEqual(new[] { "Иванов Иван" }), "the shown site refreshed");
            // Picker index 0 is site 181, where only Петрова Мария entered today. Index 1 is site
            // 179.
            Host.Device.Run(() => Find<Picker>(page).SelectedIndex = 0);
            WaitFor(() => Items<PersonLocation>(list).Select(p => p.personName).SequenceEqual(new[] { "Петрова Мария" }), "site 181");
            Host.Device.Run(() => Find<Picker>(page).SelectedIndex = 1);
            WaitFor(() => Items<PersonLocation>(list).Select(p => p.personName).SequenceEqual(new[] { "Иванов Иван" }), "site 179");
            // The entry time shown is ivanov's last entry, 13:00, not his first at 08:00.
            Assert.Equal("13:00", Items<PersonLocation>(list)[0].timeEnter);

            Search(page, "петр");
            // No one at site 179 matches "петр", so the filtered list is empty.
            WaitFor(() => Items<PersonLocation>(list).Count == 0, "search");

            var mark = Mark;
            Host.Device.Run(() => list.BeginRefresh());
            // A refresh while a search is active still queries the selected site, 179.
            WaitLine(mark, l => l.StartsWith("GET /api/location/?locationId=179"), "refresh");
        }

        [Fact]
        public void SettingsChangeReloadsTheMainScreenWithTheNewMethod()
        {
            Launch("ivanov", "iv-pass");
            var main = WaitPage<MainUserPage>();
            WaitFor(() => Items<Day>(Find<ListView>(main)).Count == Today.Day, "the month loaded");
            // The view method is set before the settings page opens, so the picker must start on
            // that value.
            Config.Instance.ViewMethod = 3;
            var mark = Mark;
            SelectMenu("Настройки");
            var page = WaitPage<SettingsPage>();
            Assert.Equal(3, Find<Picker>(page).SelectedIndex);
            // The one-second pause shows that only opening settings sends no overall request.
            System.Threading.Thread.Sleep(1000);
            Assert.DoesNotContain(LinesSince(mark), l => l.StartsWith("GET /api/overall/"));
            Host.Device.Run(() => Find<Picker>(page).SelectedIndex = 2);
            // Changing the picker reloads the main screen's data, and the request carries the new
            // method.
            WaitLine(mark, l => l.StartsWith("GET /api/overall/") && l.Contains("method=2&"), "reload with method 2");
            Host.Device.Run(() => Find<Picker>(page).SelectedIndex = 0);
            // Picker index 0 stores view method 6, so index and stored value are not the same
            // number.
            Assert.Equal(6, Config.Instance.ViewMethod);
        }

        [Fact]
        public void ReportsOpenTheDaysAttendanceWithADaySwitcher()
        {
            Launch("admin", "adm-pass");
            WaitPage<MainAdminPage>();
            SelectMenu("Отчеты");
            Select(Find<ListView>(WaitPage<ReportsPage>()), _ => true);
            var page = WaitPage<AttendancePage>();
            var list = Find<ListView>(page);
            WaitFor(() => Items<PersonAttendance>(list).Count == 3, "attendance");
            // Each person's first event today, in list order: 08:30, 08:00, 09:55.
            Assert.Equal(new[] { "08:30", "08:00", "09:55" }, Items<PersonAttendance>(list).Select(p => p.firstEventTime));

            Press(SwitcherButton(page, "LeftButton"));
            // The data has no events yesterday, so every first-event time is empty.
            WaitFor(() => Items<PersonAttendance>(list).All(p => p.firstEventTime == ""), "yesterday");
            Assert.Equal(DateTimeHelper.GetDayWithMonthName(Today.AddDays(-1)), SwitcherButton(page, "TitleButton").Text);
        }

        [Fact]
        public void AdminToolsSetAndRemoveATemporaryPass()
        {
            Launch("admin", "adm-pass");
            var page = OpenSetPass("Иванов Иван");
            var picker = Find<Picker>(page);
            // The first option is "not assigned". Pass Б is held by Петрова today, so it is
            // missing from the free passes.
            Assert.Equal(new[] { "Не назначен", "Пропуск А", "Пропуск В" }, picker.Items);
            // The set-pass page also lists ivanov's three events for today.
            Assert.Equal(3, Items<DayEvent>(Find<ListView>(page)).Count);

            Host.Device.Run(() => picker.SelectedIndex = 1);
            // Picking "Пропуск А" (id 2) saves it for person 2. The check calls the tracker
            // itself, so it uses Poll off the device thread.
            Poll(() => TrackerAPI.GetPersonDetails(2, Today.Year, Today.Month, Today.Day).Result.pass == 2, "pass saved");
            Host.Device.Run(() => picker.SelectedIndex = 0);
            // Choosing "not assigned" removes the pass: the tracker reports -1, and the picker
            // then clears its selection.
            Poll(() => TrackerAPI.GetPersonDetails(2, Today.Year, Today.Month, Today.Day).Result.pass == -1, "pass removed");
            WaitFor(() => picker.SelectedIndex == -1, "nothing picked");
        }

        [Fact]
        public void MenuFollowsTheRoleKeepsPagesAndLogsOutAfterConfirmation()
        {
            Launch("ivanov", "iv-pass");
            var main = WaitPage<MainUserPage>();
            var menu = (MenuViewModel)Host.Device.Run(() => Master.BindingContext);
            // A regular user's menu has exactly these four items.
            Assert.Equal(new[] { "Трекер", "Кто где?", "Настройки", "Выход" }, menu.MenuItems.Select(m => m.MenuText));
            SelectMenu("Настройки");
            WaitPage<SettingsPage>();
            SelectMenu("Трекер");
            // Going back to the tracker item shows the same page instance again, not a new one.
            Assert.Same(main, WaitPage<MainUserPage>());

            SelectMenu("Выход");
            WaitFor(() => Host.Device.Alert != null, "the confirmation");
            Assert.Equal("Вы уверены что хотите выйти?", Host.Device.Alert.Message);
            // Confirming the alert logs out. This clears the saved user name and shows the login
            // page.
            Host.Device.Alert.Answer(true);
            WaitPage<LoginViewPage>();
            Assert.Equal("", App.Instance.AccountStore.Get<IdentityModel>(Constants.UserCredsKey, Constants.ServiceId).UserName);

            Launch("admin", "adm-pass");
            WaitPage<MainAdminPage>();
            menu = (MenuViewModel)Host.Device.Run(() => Master.BindingContext);
            // The admin menu has six items, two more than the user menu.
            Assert.Equal(6, menu.MenuItems.Count);
        }

        [Fact]
        public void ExpiredTokenSignsInAgainAndRepeatsTheCall()
        {
            Launch("ivanov", "iv-pass");
            var page = WaitPage<MainUserPage>();
            WaitFor(() => SwitcherButton(page, "TitleButton").Text == MonthTitle(Today), "month switcher");
            // Restarting the tracker drops the tokens it issued, so the app's next call is refused
            // with its old token.
            StartServer();
            var mark = Mark;
            Press(SwitcherButton(page, "LeftButton"));
            WaitFor(() => SwitcherButton(page, "TitleButton").Text == MonthTitle(PreviousMonth), "previous month after signing in again");
            var lines = LinesSince(mark);
            // The app must sign in again (POST /auth/token) before the last overall request, which
            // is the repeated call.
            Assert.True(lines.FindIndex(l => l.StartsWith("POST /auth/token")) < lines.FindLastIndex(l => l.StartsWith("GET /api/overall/")));
        }

        [Fact]
        public void OfflineOrFailedCallsToastAndClearTheBusyIndicator()
        {
            // The same scenario runs twice: first with the device reported offline, then with the
            // tracker stopped.
            foreach (var offline in new[] { true, false })
            {
                Launch("ivanov", "iv-pass");
                var page = WaitPage<MainUserPage>();
                WaitFor(() => Items<Day>(Find<ListView>(page)).Count == Today.Day, "the month loaded");
                var viewModel = (MainUserViewModel)page.BindingContext;
                if (offline)
                    CrossConnectivity.Current = new Offline();
                else
                    StopServer();
                var mark = Mark;
                Press(SwitcherButton(page, "LeftButton"));
                // Each failure has its own toast text, which the app writes to output.
                var toast = offline ? "toast: A network problem has occured. Please try again." : "toast: Error requesting data from server.";
                // The server-failure case can take much longer to give up, hence the 40-second
                // wait.
                Assert.True(Host.Device.WaitFor(() => LinesSince(mark).Contains(toast), TimeSpan.FromSeconds(40)), toast);
                Assert.True(Host.Device.WaitFor(() => !viewModel.IsBusy, TimeSpan.FromSeconds(4)), "busy cleared");
                if (offline)
                    Assert.DoesNotContain(LinesSince(mark), l => l.StartsWith("GET "));
                // Connectivity and the tracker are restored, and the same button must then load
                // the previous month.
                CrossConnectivity.Current = new Connectivity();
                StartServer();
                Press(SwitcherButton(page, "LeftButton"));
                WaitFor(() => SwitcherButton(page, "TitleButton").Text == MonthTitle(PreviousMonth), "the month after the failure");
            }
        }

        [Fact]
        public void TrackerApiAnswersCallsWithNoScreen()
        {
            Launch("admin", "adm-pass");
            WaitPage<MainAdminPage>();
            // The base URL comes from the TRACKER_BASE_URL variable that Driver sets to the test
            // tracker's address.
            Assert.Equal(Url, Config.Instance.BaseUrlBase);
            Assert.Equal(new[] { "Админов Андрей", "Иванов Иван", "Петрова Мария" }, TrackerAPI.GetUsers().Result.Select(u => u.name));
            var assigned = TrackerAPI.GetAssignedPassesData(Today.Year, Today.Month).Result.Single();
            // The only held pass is pass 3, "Пропуск Б", given to Петрова Мария for today.
            Assert.Equal(("Петрова Мария", "Пропуск Б", Today), (assigned.userName, assigned.passName, assigned.dateTime.Date));
            var client = new TrackerClient();
            // Person 2's entry times today are 08:00 and 13:00.
            Assert.Equal(new[] { "08:00", "13:00" }, client.GetPersonLocation(2).Result.Data.Select(p => p.timeEnter));
            // Report rows are sorted by person id so they match the data order 1, 2, 3.
            var report = client.GetSummaryReport(Today, Today).Result.Data.OrderBy(p => p.personId);
            Assert.Equal(new[] { "08:30", "08:00", "09:55" }, report.Select(p => p.timeEnter));
        }

        /// <summary>
        /// A connectivity source that always reports no connection, swapped in to simulate an
        /// offline device.
        /// </summary>
        class Offline : Connectivity
        {
            public override bool IsConnected => false;
        }
    }
}
