/*
 * Checks the success rule on API responses and drives the running app through the Driver helpers.
 * Launch signs in, WaitPage and Find reach pages and controls, and Host.Device.Run wraps every
 * touch of controls and view models. Mark, WaitLine and LinesSince read the log of requests and
 * toasts from a chosen point, so each check counts only what one action caused. The tests cover a
 * failed re-sign-in after a 401, a refused save on a picker, a picker given its selection before
 * its items, and the day and month switchers crossing the year end.
 */
using System;
using System.Linq;
using System.Net;
using Core;
using Core.Models;
using TrackerMobile;
using Xamarin.Forms;
using Xunit;
using static Tests.Driver;

namespace Tests
{
    /// <summary>
    /// The rules and error paths that the screens rest on.
    /// </summary>
    public class RuleTests
    {
        [Fact]
        public void ResponseSuccessFollowsEachStatusCodeSet()
        {
            // A fresh response counts as success, and Success follows the last status set: Created
            // reads as failure while NoContent reads as success.
            var response = new ApiResponse();
            Assert.True(response.Success);
            response.StatusCode = HttpStatusCode.Created;
            Assert.False(response.Success);
            response.StatusCode = HttpStatusCode.NoContent;
            Assert.True(response.Success);
        }

        [Fact]
        public void A401WhoseSignInFailsIsNotRepeated()
        {
            Launch("ivanov", "iv-pass");
            var page = WaitPage<MainUserPage>();
            // The month counts as loaded once the list holds one item per day up to today. After
            // that the stored password is changed, so the next sign-in fails.
            WaitFor(() => Items<Day>(Find<ListView>(page)).Count == Today.Day, "the month loaded");
            Host.Device.Run(() => App.Instance.Identity.Password = "changed");
            StartServer();
            var mark = Mark;
            Press(SwitcherButton(page, "LeftButton"));
            WaitLine(mark, l => l == "toast: Error requesting data from server.", "refused call");
            var lines = LinesSince(mark);
            // Exactly one GET and one token POST are expected: the 401 leads to one sign-in
            // attempt, and when that fails the GET is not sent again.
            Assert.Single(lines, l => l.StartsWith("GET /api/overall/"));
            Assert.Single(lines, l => l.StartsWith("POST /auth/token"));
        }

        [Fact]
        public void RefusedPassSaveRestoresThePick()
        {
            Launch("admin", "adm-pass");
            var picker = Find<Picker>(OpenSetPass("Иванов Иван"));
            var today = Today.Year + "-" + Today.Month + "-" + Today.Day;
            Assert.True(TrackerAPI.SetPass(today, "3", 2).Result.Success);
            var mark = Mark;
            Host.Device.Run(() => picker.SelectedIndex = 1);
            WaitLine(mark, l => l == "toast: Error requesting data from server.", "refused save");
            // After the refusal the picker goes back to no selection (-1), and the server's
            // details still report pass -1.
            WaitFor(() => picker.SelectedIndex == -1, "pick restored: " + picker.SelectedIndex);
            Assert.Equal(-1, TrackerAPI.GetPersonDetails(2, Today.Year, Today.Month, Today.Day).Result.pass);
        }

        [Fact]
        public void PickerShowsASelectedItemSetBeforeItsItems()
        {
            Launch();
            // SelectedItem is set before any items exist; once ItemsSource arrives, the index
            // resolves to 1.
            var picker = Host.Device.Run(() => new Core.Views.BindablePicker { SelectedItem = "Пропуск Б" });
            Host.Device.Run(() => picker.ItemsSource = new[] { "Пропуск А", "Пропуск Б" });
            Assert.Equal(1, picker.SelectedIndex);
        }

        [Fact]
        public void SwitchersStepAcrossTheYearEnd()
        {
            Launch("ivanov", "iv-pass");
            WaitPage<MainUserPage>();
            var days = Host.Device.Run(() => new AttendanceViewModel());
            // Stepping back from the first day of a year lands on the last day of the year before,
            // and stepping forward returns.
            Host.Device.Run(() => { days.FillDaySwitcher(2025, 1, 1); days.DecreaseDay(); });
            Assert.Equal((2024, 12, 31), (days.DaySwitcher.Year, days.DaySwitcher.Month, days.DaySwitcher.Day));
            Host.Device.Run(() => days.IncreaseDay());
            Assert.Equal((2025, 1, 1), (days.DaySwitcher.Year, days.DaySwitcher.Month, days.DaySwitcher.Day));

            var months = Host.Device.Run(() => new MainUserViewModel { MyPersonInfo = new Person { personId = 2 } });
            Host.Device.Run(() => { months.FillMonthSwitcher(new Person { year = 2025, month = 1 }); months.DecreaseMonth(); });
            // Month changes are polled with WaitFor rather than asserted at once.
            WaitFor(() => months.MonthSwitcher.Year == 2024 && months.MonthSwitcher.Month == 12, "December before");
            Host.Device.Run(() => months.IncreaseMonth());
            WaitFor(() => months.MonthSwitcher.Year == 2025 && months.MonthSwitcher.Month == 1, "January after");
        }
    }
}
