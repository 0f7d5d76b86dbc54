/*
 * Shows attendance for a list of people, one day at a time. Init loads today and installs a
 * RefreshAction that reloads the last day whose load completed. Each load first rebuilds
 * DaySwitcher for the requested day; its arrow commands step one day back or forward and start
 * another load. The load then awaits the service, drops results for a day no longer shown, filters
 * by SearchText and publishes the rest sorted by name.
 */
using System;
using Core.Models;
using System.Collections.Generic;
using System.Linq;
using Core;
using Xamarin.Forms;
using Core.Services;

namespace TrackerMobile
{
    public class AttendanceViewModel : ViewModelForRefreshableElements
    {
        private ObservableCollectionFast<PersonAttendance> _persons;
        private SwitcherInfo _daySwitcher;
        private string _searchText;

        public AttendanceViewModel()
        {
        }

        public ObservableCollectionFast<PersonAttendance> Persons
        {
            get { return _persons; }
            set
            {
                // Every assignment is re-sorted by name, so callers may pass results in any order.
                _persons = new ObservableCollectionFast<PersonAttendance>(value.OrderBy(p => p.name));
                raisePropertyChanged("Persons");
            }
        }

        public SwitcherInfo DaySwitcher
        {
            get { return _daySwitcher; }
            set
            {
                _daySwitcher = value;
                raisePropertyChanged("DaySwitcher");
            }
        }

		public string SearchText
		{
			get { return _searchText; }
			set
			{
				_searchText = value;
				raisePropertyChanged("SearchText");
			}
		}

        public void Init()
        {
            GetAttendanceData(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);

            // RefreshAction expects the first load to have finished, because the current date
            // parts are only set once a load completes.
            RefreshAction = () =>
            {
                GetAttendanceData(CurrentYear, CurrentMonth, CurrentDay);
            };
        }

        public int CurrentYear { get; set; }
        public int CurrentMonth { get; set; }
        public int CurrentDay { get; set; }

        /// <summary>
        /// async void: callers do not wait for it, so overlapping day switches can finish out of
        /// order; a load whose day the switcher no longer shows is dropped.
        /// </summary>
        [Hockey]
        public async void GetAttendanceData(int year, int month, int day)
        {
            FillDaySwitcher(year, month, day);

            //Получение содержимого из сервиса
            List<PersonAttendance> listPersons = await TrackerAPI.GetAttendanceData(year, month, day);
            if (DaySwitcher.Year != year || DaySwitcher.Month != month || DaySwitcher.Day != day)
                return;
            // Matching is a case-insensitive substring test on name, so a search of "iv" keeps
            // "Ivanov".
            if (!string.IsNullOrWhiteSpace(SearchText) && listPersons != null && listPersons.Count > 0)
            {
                listPersons = listPersons.Where(i => i.name.ToLower().Contains(SearchText.ToLower())).ToList();
            }
            // A null result leaves the previously shown list in place.
            if (listPersons != null)
            {
                Persons = new ObservableCollectionFast<PersonAttendance>(listPersons);
            }

            IsBusy = false;
            // The date parts are recorded only after a load that was not dropped as stale.
            CurrentDay = day;
            CurrentMonth = month;
            CurrentYear = year;
        }

        public void FillDaySwitcher(int year, int month, int day)
        {
            // Rebuilt before the await so the title and arrows change at once, and the staleness
            // check compares against these values.
            DaySwitcher = new SwitcherInfo
            {
                Title = DateTimeHelper.GetDayWithMonthName(new DateTime(year, month, day)),
                Day = day,
                Month = month,
                Year = year,
                Type = SwitcherType.Day,
                Color = Color.White,
                LeftButtonImage = "chevron_left_white.png",
                RightButtonImage = "chevron_right_white.png",
                LeftButtonClicked = new Command(DecreaseDay),
                RightButtonClicked = new Command(IncreaseDay),
                RightButtonIsEnabled = day != DateTime.Now.Day || month != DateTime.Now.Month || year != DateTime.Now.Year,
                BackgroundColor = Styles.BlueColor
            };
        }

        [Hockey]
        public void DecreaseDay()
        {
            IsBusy = true;
            // On the 1st it moves to the last day of the previous month. For 1 March 2024,
            // DaysInMonth(2024, 2) is 29, giving 29 February; 1 January goes to 31 December of the
            // year before.
            if (DaySwitcher.Day == 1)
            {
                if (DaySwitcher.Month == 1)
                    GetAttendanceData(DaySwitcher.Year - 1, 12, 31);
                else
                    GetAttendanceData(DaySwitcher.Year, DaySwitcher.Month - 1, DateTime.DaysInMonth(DaySwitcher.Year, DaySwitcher.Month - 1));
            }
            else
                GetAttendanceData(DaySwitcher.Year, DaySwitcher.Month, DaySwitcher.Day - 1);
        }

        [Hockey]
        public void IncreaseDay()
        {
            DateTime now = DateTime.Now;
            // The forward arrow does nothing on today, which matches RightButtonIsEnabled, so the
            // view never moves past the current date.
            if (DaySwitcher.Year == now.Year && DaySwitcher.Month == now.Month && DaySwitcher.Day == now.Day)
                return;
            
            IsBusy = true;
            // On the month's last day it rolls to the 1st of the next month, or from 31 December
            // to 1 January of the next year.
            if (DaySwitcher.Day == DateTime.DaysInMonth(DaySwitcher.Year, DaySwitcher.Month))
            {
                if (DaySwitcher.Month == 12)
                {
                    GetAttendanceData(DaySwitcher.Year + 1, 1, 1);
                }
                else
                {
                    GetAttendanceData(DaySwitcher.Year, DaySwitcher.Month + 1, 1);
                }
            }
            else
            {
                GetAttendanceData(DaySwitcher.Year, DaySwitcher.Month, DaySwitcher.Day + 1);
            }
        }
    }
}
