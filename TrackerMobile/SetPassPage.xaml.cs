/*
 * Page and view model for choosing a person's pass one day at a time. Init stores the person and
 * loads today through GetPassData, which fills the day switcher, fetches that day's details and
 * pass list from TrackerAPI, and syncs the picker index. Changing SelectedPass calls SetPassData,
 * which sends the choice, reloads the events and rolls the index back if the call fails. The
 * switcher's arrows call DecreaseDay and IncreaseDay, which move one calendar day and reload.
 * IsBusy is set before each load and cleared when the load finishes.
 */
using System;
using Xamarin.Forms;
using Core.Views;
using Core;
using Core.Models;
using System.Linq;
using System.Collections.Generic;

namespace TrackerMobile
{
    public partial class SetPassPage : ExtendedContentPage
    {
        [Hockey]
        public SetPassPage()
        {
            InitializeComponent();
        }
    }

    public class SetPassViewModel : CoreViewModel
    {
        public SetPassViewModel()
        {
        }

        public PersonWithPass PersonInfo
        {
            get
            {
                return this._personWithPass;
            }
            set
            {
                this._personWithPass = value;
                this.raisePropertyChanged("PersonInfo");
            }
        }

        public ObservableCollectionFast<DayEvent> Events
        {
            get { return this._events; }
            set
            {
                this._events = value;
                this.raisePropertyChanged("Events");
            }
        }

        public SwitcherInfo DaySwitcher
        {
            get { return this._daySwitcher; }
            set
            {
                this._daySwitcher = value;
                this.raisePropertyChanged("DaySwitcher");
            }
        }

        public List<string> PassNames
        {
            get
            {
                return this._passNames;
            }
            set
            {
                // Stores a copy, so later changes to the caller's list do not reach the bound
                // property.
                this._passNames = new List<string>(value);
                this.raisePropertyChanged("PassNames");
            }
        }

        /// <summary>
        /// Picker index: -1 is no selection, 0 is the leading placeholder entry, and k selects
        /// _passes[k - 1].
        /// </summary>
        int _selectedPass = -1;
        public int SelectedPass
        {
            get { return this._selectedPass; }
            set
            {
                // Assigning the current value only raises PropertyChanged. SetPassData and
                // GetPassData rely on this to refresh the picker without sending another SetPass
                // request.
                if (this._selectedPass != value)
                {
                    this.IsBusy = true;
                    var oldIndex = this._selectedPass;
                    this._selectedPass = value;
                    // The old index is passed along so SetPassData can restore it if the server
                    // rejects the change.
                    SetPassData(oldIndex);
                }
                else
                    this.raisePropertyChanged("SelectedPass");
            }
        }

        PersonDetails _currentDayPersonInfo;
        PersonWithPass _personWithPass;
        ObservableCollectionFast<DayEvent> _events;
        SwitcherInfo _daySwitcher;

        List<TempPass> _passes;
        List<string> _passNames;

        public void Init(PersonWithPass person)
        {
            this._personWithPass = person;
            this.GetPassData(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
        }

		public void FillDaySwitcher(int year, int month, int day)
        {
            // The right arrow is disabled only when the shown date is today. This matches the
            // early return in IncreaseDay, so no future day can be reached.
            this.DaySwitcher = new SwitcherInfo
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
        public async void SetPassData(int oldIndex)
        {
            // With no selection there is nothing to send, so this just clears the busy flag set by
            // the SelectedPass setter.
            if(this._selectedPass == -1)
            {
                this.IsBusy = false;
                return;
            }

            // Index 0 sends pass id -1 for the placeholder. Other indexes map onto the sorted
            // _passes, so index 2 is _passes[1].
            var pass = this._selectedPass == 0 ? new TempPass { id = -1, name=string.Empty } : this._passes[this._selectedPass - 1];
            // Month and day are not zero-padded, so month 3 and day 5 end the string as "-3-5".
            var date = this._daySwitcher.Year + "-" + this._daySwitcher.Month + "-" + this._daySwitcher.Day;
			var response = await TrackerAPI.SetPass(date, ((int)this._personWithPass.id).ToString(), (int)pass.id);
            if(response.Success)
            {
                //refresh data
                this._currentDayPersonInfo = await TrackerAPI.GetPersonDetails((int)this._personWithPass.id, this._daySwitcher.Year, this._daySwitcher.Month, this._daySwitcher.Day);
                // Events becomes null if the details request returned null.
                this.Events =  this._currentDayPersonInfo?.events;

                // for 'без пропуска', refreshing the view with this value selected
                if (this._selectedPass == 0)
                {
                    // Setting the field first makes the property assignment hit the equal-value
                    // branch, which only notifies. The picker is cleared without another request.
                    this._selectedPass = -1;
                    this.IsBusy = false;
                    this.SelectedPass = -1;
                }
            }
            else
            {
                // The field is restored first, then the equal value is assigned, so the picker
                // redraws at the old index without calling SetPassData again.
                this._selectedPass = oldIndex;
                this.IsBusy = false;
                this.SelectedPass = oldIndex;
            }

            this.IsBusy = false;
        }

        [Hockey]
        public async void GetPassData(int year, int month, int day)
        {
            this.FillDaySwitcher(year, month, day);
			this._currentDayPersonInfo = await TrackerAPI.GetPersonDetails((int)this._personWithPass.id, year, month, day);
            this.Events = this._currentDayPersonInfo?.events;

            this._passes = await TrackerAPI.GetTempPassesData(year, month, day, (int)this._personWithPass.id);
            if (this._passes != null)
            {
                // The passes are sorted by name, so the picker index also indexes this list in
                // SetPassData.
                this._passes = this._passes.OrderBy(p => p.name).ToList();
                var passes = new List<string>(_passes.Select(p => p.name));
                // The placeholder at index 0 shifts every pass name by one, which is why
                // SetPassData subtracts 1.
                passes.Insert(0, "Не назначен");
                this.PassNames = passes;            
            }
            else
                this.PassNames = new List<string>();

            // FindLastIndex gives -1 when no pass id matches, so the computed index is then 0. Ids
            // are compared within Constants.Epsilon rather than by equality. Example: sorted ids
            // [5, 7] and a person pass of 7 give index 2.
            if(this._currentDayPersonInfo != null && this._passes != null && this._selectedPass != this._passes.FindLastIndex(p => Math.Abs(p.id - this._currentDayPersonInfo.pass) < Constants.Epsilon) + 1)
            {
                // A person pass of -1 maps to -1, meaning no selection, rather than to the
                // placeholder. The field is set first so the assignment only notifies and sends
                // nothing to the server.
                this._selectedPass = this._currentDayPersonInfo.pass == -1 ? -1 : this._passes.FindLastIndex(p => Math.Abs(p.id - this._currentDayPersonInfo.pass) < Constants.Epsilon) + 1;
                this.SelectedPass = this._selectedPass;
            }
            // The flag is cleared only after both requests, so it covers the whole reload.
            this.IsBusy = false;

        }

        [Hockey]
        public void DecreaseDay()
        {
            this.IsBusy = true;
            // Day 1 of month 1 steps back to December 31 of the previous year. Day 1 of any other
            // month goes to the previous month's last day, so March 1 of a leap year gives
            // February 29.
            if (this.DaySwitcher.Day == 1)
            {
                if (this.DaySwitcher.Month == 1)
                    this.GetPassData(this.DaySwitcher.Year - 1, 12, 31);
                else
                    this.GetPassData(this.DaySwitcher.Year, this.DaySwitcher.Month - 1, DateTime.DaysInMonth(this.DaySwitcher.Year, this.DaySwitcher.Month - 1));
            }
            else
                this.GetPassData(this.DaySwitcher.Year, this.DaySwitcher.Month, this.DaySwitcher.Day - 1);
        }

        [Hockey]
        public void IncreaseDay()
        {
            var now = DateTime.Now;
            // When the shown day is today this returns before IsBusy is set, since no load would
            // follow to clear it.
            if (this.DaySwitcher.Year == now.Year && this.DaySwitcher.Month == now.Month && this.DaySwitcher.Day == now.Day)
                return;

            this.IsBusy = true;

            // The last day of December rolls to January 1 of the next year. The last day of any
            // other month rolls to day 1 of the next month.
            if (this.DaySwitcher.Day == DateTime.DaysInMonth(this.DaySwitcher.Year, this.DaySwitcher.Month))
            {
                if (this.DaySwitcher.Month == 12)
                    this.GetPassData(this.DaySwitcher.Year + 1, 1, 1);
                else
                    this.GetPassData(this.DaySwitcher.Year, this.DaySwitcher.Month + 1, 1);
            }
            else
                this.GetPassData(this.DaySwitcher.Year, this.DaySwitcher.Month, this.DaySwitcher.Day + 1);
        }
    }
}
