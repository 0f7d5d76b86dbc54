/*
 * Drives the main screen for one person. Init stores the person and calls FillPersonData, which
 * fetches that month from TrackerAPI and, when data comes back, rebuilds the day list, the month
 * switcher and the chart data from it. The switcher arrows call DecreaseMonth or IncreaseMonth,
 * which work out the neighbouring month and go through FillPersonData again, so MyPersonInfo is
 * shared state that each successful load replaces. Tapping a day or the switcher title saves
 * MyPersonInfo under "PersonInfo" and pushes a detail view model initialised with the same
 * instance. Callers set IsBusy before a load, and the load path clears it.
 */
using System;
using Core.Models;
using Core.Helpers;

using Core;
using System.Linq;
using Acr.UserDialogs;
using Xamarin.Forms;

namespace TrackerMobile
{
    /// <summary>
    /// Main screen state for one person: the month's days, the month switcher and the chart data.
    /// </summary>
    public class MainUserViewModel : CoreViewModel
    {
        ObservableCollectionFast<Day> _days;
        /// <summary>
        /// Each setter raises change notification by a name string, which must match the property
        /// name for bindings to refresh.
        /// </summary>
        public ObservableCollectionFast<Day> Days
        {
            get { return _days; }
            set { _days = value;
                raisePropertyChanged("Days");
            }
        }

        Day _selectedDay;
        public Day SelectedDay
        {
            get { return _selectedDay; }
            set
            {
                _selectedDay = value;
                if (_selectedDay != null)
                {
                    // Setting the selection navigates and then resets it to null, so tapping the
                    // same day again fires once more.
                    IsBusy = true;
                    // The tapped day and the month now shown by the switcher are written into the
                    // shared person, so the detail page opens on that exact day.
                    MyPersonInfo.day = SelectedDay.day;
                    MyPersonInfo.month = MonthSwitcher.Month;

                    Utils.SetProperty("PersonInfo", MyPersonInfo);
                    // The push is not awaited, so the selection is cleared straight after it is
                    // started, and the notification below then reports null to the list.
                    Navigation.PushAsync<DayDetailsViewModel>((vm, page) =>
                    {
                        vm.Init(MyPersonInfo);
                    });
                    _selectedDay = null;
                }
                raisePropertyChanged("SelectedDay");
            }
        }

        string _date;
        public string Date
        {
            get { return _date; }
            set { _date = value; raisePropertyChanged("Date"); }
        }

        ObservableCollectionFast<Person> _personData;
        public ObservableCollectionFast<Person> PersonData
        {
            get { return _personData; }
            set { _personData = value; raisePropertyChanged("PersonData"); }
        }

        Person _myPersonInfo;
        public Person MyPersonInfo
        {
            get { return _myPersonInfo; }
            set { _myPersonInfo = value; raisePropertyChanged("MyPersonInfo"); }
        }

        SwitcherInfo _monthSwitcher;
        public SwitcherInfo MonthSwitcher
        {
            get { return _monthSwitcher; }
            set { _monthSwitcher = value; raisePropertyChanged("MonthSwitcher"); }
        }

        WorkHoursGraphData _workHoursGraphData;
        public WorkHoursGraphData WorkHoursGraphData
        {
            get { return _workHoursGraphData; }
            set { _workHoursGraphData = value; raisePropertyChanged("WorkHoursGraphData"); }
        }

        /// <summary>
        /// Инициализация для сотрудника
        /// </summary>
        /// <param name="person"></param>
        public override void Init(Person person)
        {
            // Reloads the current month whenever settings send ResetViewMethod.
            MessagingCenter.Subscribe<SettingsViewModel>(this, "ResetViewMethod", (sender) =>
            {
                // Reads MyPersonInfo when the message arrives, so it reloads whichever month is on
                // screen rather than the person passed to Init.
                FillPersonData(MyPersonInfo.year, MyPersonInfo.month, MyPersonInfo.personId);
            });

            MyPersonInfo = person;
            // MyPersonInfo is assigned before the fetch, so the month steps and the reset handler
            // have a personId even if the fetch returns nothing.
            FillPersonData(MyPersonInfo.year, MyPersonInfo.month, MyPersonInfo.personId);
        }

        Command _monthDetailPageCommand;
        public Command MonthDetailPageCommand
        {
            get
            {
                // Built once and reused as the title command of every switcher that
                // FillMonthSwitcher creates.
                return _monthDetailPageCommand ?? (_monthDetailPageCommand = new Command(OpenMonthDetailPage));
            }
        }

        private async void OpenMonthDetailPage()
        {
            // Changes the entries of workDays in place, not days, and these computed fields are
            // what the month detail page receives.
            foreach (Day day in MyPersonInfo.workDays)
            {
                // Span from start1 to finish1 as hours and minutes; the holiday branch replaces it
                // with the empty-day text.
                day.workTime = TrackerAPI.CalculateCustomTime(day.start1, day.finish1).ToString(@"hh\:mm");

                if (day.@event.IsHolidayOrWeekend())
                {
                    day.workTimeInPercent = 0;
                    day.workTimeColor = Styles.WeekendColor;
                    day.workTime = Styles.EmptyDayStr;
                }
                else if (day.@event.IsDelay())
                {
                    day.workTimeInPercent = 0;
                    day.workTimeColor = Styles.NotWorkingColor;
                }
                else
                {
                    // Bar fraction against an 8.5-hour day, floored at half so short days stay
                    // visible; 4.25 hours gives 0.5, 10 gives about 1.18.
                    day.workTimeInPercent = (day.summaryHours / 8.5);
                    if (day.workTimeInPercent < 0.5)
                    {
                        day.workTimeInPercent = 0.5;
                    }

                    // The colour checks run in order and a later match overrides an earlier one,
                    // so a Pass event shows PassColor even when IsCorrect also holds.
                    day.workTimeColor = Styles.NotWorkingColor;
                    if (day.@event.IsCorrect())
                    {
                        day.workTimeColor = Styles.CorrectColor;
                    }
                    if (day.@event == WorkEvent.WorkingTime)
                    {
                        day.workTimeColor = Styles.WorkingColor;
                    }
                    if (day.@event == WorkEvent.Pass)
                    {
                        day.workTimeColor = Styles.PassColor;
                    }
                }

                // Copied in every branch, holidays included, so dayTime always equals
                // summaryHours.
                day.dayTime = day.summaryHours;

                day.eventText = day.@event.TextRepresentation();
            }

            // Saved only after every day is updated, so the stored person carries the computed
            // fields.
            Utils.SetProperty("PersonInfo", MyPersonInfo);
            await Navigation.PushAsync<MonthDetailViewModel>((vm, page) =>
            {
                vm.Init( MyPersonInfo );
            });
        }

        [Hockey]
        public async void FillPersonData(int year, int month, double personId = 0)
        {
            // Data is fetched here and again in FillPersonDays, so one month change makes two
            // requests.
            var person = await TrackerAPI.GetPersonData( year, month, personId );

            // With no data the month shown stays, and only the busy flag is cleared.
            if (person != null)
            {
                MyPersonInfo = person;
                // FillPersonDays is async void and is not awaited, so the switcher and graph are
                // built from this fetch while its own fetch is still pending; it may then replace
                // MyPersonInfo again.
                FillPersonDays(MyPersonInfo);
                FillMonthSwitcher( MyPersonInfo );
                FillGraphData(MyPersonInfo);
            }
            else
                IsBusy = false;
        }

        public async void FillPersonDays(Person person)
        {
            // Falls back to the passed person when the fetch yields null, so the check below fails
            // only when person itself is null.
            MyPersonInfo = await TrackerAPI.GetPersonData(person.year, person.month, person.personId) ?? person;

            if (MyPersonInfo != null)
            {
                // Holidays are applied before Days is assigned, so the list binds to the adjusted
                // days.
                MyPersonInfo.CheckHolidays();
                Days = MyPersonInfo.days;

                // Built from the first of the month, so month must be 1 to 12 or the DateTime
                // constructor throws.
                DateTime d = new DateTime(MyPersonInfo.year, MyPersonInfo.month, 1);
                Date = DateTimeHelper.GetMonthNameWithYear(d);
            }

            // Clears the busy flag set by DecreaseMonth, IncreaseMonth or day selection, even when
            // nothing was loaded.
            IsBusy = false;
        }



        public void FillMonthSwitcher(Person person)
        {
            MonthSwitcher = new SwitcherInfo
            {
                Title = DateTimeHelper.GetMonthNameWithYear(new DateTime(person.year, person.month, 1)),
                Type = SwitcherType.Individual,
                Color = Styles.BlueColor,
                Month = person.month,
                Year = person.year,
                LeftButtonImage = "chevron_left_blue.png",
                RightButtonImage = "chevron_right_blue.png",
                TitleClicked = MonthDetailPageCommand,
                LeftButtonClicked = new Command(DecreaseMonth),
                RightButtonClicked = new Command(IncreaseMonth),
                RightButtonIsEnabled = person.month != DateTime.Now.Month || person.year != DateTime.Now.Year
            };
        }

        public void FillGraphData(Person person)
        {
            WorkHoursGraphData = new WorkHoursGraphData
            {
                WorkDays = (person.days
                    .Select(i => new WorkHoursData { WorkDay = i.day, Hours = i.summaryHours, isWorkDay = person.daysToWork.Contains(i.day) })).ToList()
            };
        }

        [Hockey]
        public void DecreaseMonth()
        {
            IsBusy = true;
            // January steps back to December of the previous year.
            if (MonthSwitcher.Month == 1)
            {
                FillPersonData(MonthSwitcher.Year - 1, 12, MyPersonInfo.personId);
            }
            else
            {
                FillPersonData(MonthSwitcher.Year, MonthSwitcher.Month - 1, MyPersonInfo.personId);
            }
        }

        [Hockey]
        public void IncreaseMonth()
        {
            // Compared against the device's local clock.
            var d = DateTime.Now;
            // Never moves past the current month.
            if (MonthSwitcher.Year == d.Year && MonthSwitcher.Month == d.Month)
            {
                // Returns before IsBusy is set, so no busy flag is left on with no load to clear
                // it.
                return;
            }
            IsBusy = true;

            // December steps forward to January of the next year.
            if (MonthSwitcher.Month == 12)
            {
                FillPersonData(MonthSwitcher.Year + 1, 1, MyPersonInfo.personId);
            }
            else
            {
                // A mid-year month steps by one within the same year, for example month 5 goes to
                // month 6.
                FillPersonData(MonthSwitcher.Year, MonthSwitcher.Month + 1, MyPersonInfo.personId);
            }
        }
    }
}
