/*
 * Loads a person's month of days for binding and turns a day selection into navigation to the day
 * details view. FillPersonData fetches the person record, marks holidays, then exposes the
 * record's days and a month-and-year title. Selecting a day writes the day number into the shared
 * person record and stores the record under "PersonInfo". When the tap lock is acquired, it pushes
 * DayDetailsViewModel initialised with that record.
 */
using System;
using Core;
using Core.Models;
using Xamarin.Forms;

namespace TrackerMobile
{
    public class MonthDetailViewModel : CoreViewModel
    {
        #region Fields

        Person _myPersonInfo;
        ObservableCollectionFast<Day> _days;
        Day _selectedDay;
        string _date;

        #endregion Fields

        public MonthDetailViewModel()
            : base()
        {
        }

        public Person MyPersonInfo
        {
            get { return _myPersonInfo; }
            set
            {
                _myPersonInfo = value;
                raisePropertyChanged("MyPersonInfo");
            }
        }

        public ObservableCollectionFast<Day> Days
        {
            get { return _days; }
            set
            {
                _days = value;
                raisePropertyChanged("Days");
            }
        }

        public Day SelectedDay
        {
            get { return _selectedDay; }
            set
            {
                _selectedDay = value;
                if (_selectedDay != null)
                {
                    IsBusy = true;
                    // The same MyPersonInfo object is handed to the pushed view model, so this day
                    // field carries the selection into its lookup.
                    MyPersonInfo.day = SelectedDay.day;
                    Utils.SetProperty("PersonInfo", MyPersonInfo);
                    try
                    {
                        // Navigation happens only when the tap lock is acquired. The finally block
                        // releases the lock whether or not the push throws.
                        if (this.AcquireTapLock())
                        {
                            Navigation.PushAsync<DayDetailsViewModel>((vm, s) =>
                            {
                                vm.Init(MyPersonInfo);
                            }, true);
                        }
                    }
                    finally
                    {
                        this.ReleaseTapLock();
                    }
                    // The backing field is reset so the list shows no selection and the same day
                    // can be picked again. The notification below reports null to the view.
                    _selectedDay = null;
                }
                raisePropertyChanged("SelectedDay");
            }
        }

        public string Date
        {
            get { return _date; }
            set
            {
                _date = value;
                raisePropertyChanged("Date");
            }
        }

        public override void Init(Person person)
        {
            FillPersonData(person);
        }

        [Hockey]
        public async override void FillPersonData(Person person)
        {
            MyPersonInfo = await TrackerAPI.GetPersonData(person.year, person.month, person.personId);
            if (MyPersonInfo != null)
            {
                MyPersonInfo.CheckHolidays();
                Days = MyPersonInfo.days;
                // The first of the month is enough because only the month name and year are shown.
                DateTime dt = new DateTime(MyPersonInfo.year, MyPersonInfo.month, 1);

                Date = DateTimeHelper.GetMonthNameWithYear(dt);
            }
            // Cleared on both the found and the not-found paths.
            IsBusy = false;
        }
    }
}
