/*
 * Admin view of every person's data for one month, with a month switcher. Init subscribes to a
 * settings reset message and fills the list. GetUsersData fetches a month from TrackerAPI, filters
 * it by SearchText and passes it to FillUsersData. FillUsersData sets MyPersonInfo, the
 * name-sorted Persons and the switcher. The switcher arrows step the month and call GetUsersData
 * again, and selecting a person pushes that person's user page.
 */
using Core;
using Core.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace TrackerMobile
{
	public class MainAdminViewModel: CoreViewModel
	{
		private Person _myPersonInfo;
		private SwitcherInfo  _monthSwitcher;
		private ObservableCollectionFast<Person> _persons;
		private string _searchText;
		private Person _selectedPerson;
		                                                                                                         
		public MainAdminViewModel()
		{                                                                          
		}

		public Person MyPersonInfo {
			get {
				return _myPersonInfo;
			}
			set {
				_myPersonInfo = value;
				raisePropertyChanged("MyPersonInfo");
			}
		}

		public SwitcherInfo  MonthSwitcher {
			get {
				return _monthSwitcher;
			}
			set {
				_monthSwitcher = value;
				raisePropertyChanged("MonthSwitcher");
			}
		}

		public ObservableCollectionFast<Person> Persons {
			get {
				return _persons;
			}
			set {
				// Re-sorts by personName on every set. The value must not be null, because OrderBy
				// runs on it. FillUsersData sets it only when the list contains the caller's own
				// row.
				_persons = new ObservableCollectionFast<Person>( value.OrderBy(p => p.personName) );
				raisePropertyChanged("Persons");
			}
		}

		public string SearchText {
			get {
				return _searchText;
			}
			set {
				_searchText = value;
				raisePropertyChanged("SearchText");
			}
		}

		public Person SelectedPerson {
			get {
				return _selectedPerson;
			}
			set {
				_selectedPerson = value;
				// Navigation happens only when AcquireTapLock succeeds, and ReleaseTapLock runs in
				// finally either way. The push is not awaited, so the lock is released right after
				// the push starts. Clearing the field afterwards lets the same person be picked
				// again.
				if(_selectedPerson != null) { 
					IsBusy = true;
					try {
						if (this.AcquireTapLock()) {
							Navigation.PushAsync<MainUserViewModel>((vm, page) => vm.Init(_selectedPerson), true);
						}
					}
					finally {
						this.ReleaseTapLock();
					}
					_selectedPerson = null;
				}
				raisePropertyChanged("SelectedPerson");
			}
		}

		public void Init(List<Person> persons)
		{
			// A ResetViewMethod message from SettingsViewModel fetches the month held in
			// MyPersonInfo again.
			MessagingCenter.Subscribe<SettingsViewModel>(this, "ResetViewMethod", (sender) =>		
			{
				GetUsersData(MyPersonInfo.year, MyPersonInfo.month);
			});

			FillUsersData(persons);
			IsBusy = false;
		}

		public void FillUsersData(List<Person> persons)
		{
			// The month shown is taken from the caller's own row; a list without it is kept out like
			// no data.
			var me = persons?.FirstOrDefault(x => x.isMe );
			if(me != null)
			{
				MyPersonInfo = me;

				Persons = new ObservableCollectionFast<Person>(persons);

				FillMonthSwitcher(MyPersonInfo);
			}
		    
		}

    [Hockey]
    public async void GetUsersData(int year, int month)
		{
			List<Person> all = await TrackerAPI.GetAllPersonData(year, month);
			// Case is ignored through ToLower, and the caller's own row is always kept so
			// FillUsersData still finds isMe. For example, SearchText "an" keeps "Ivan" along with
			// the caller's row.
			if (!string.IsNullOrWhiteSpace(SearchText) && all != null && all.Count > 0)
			{
				all = all.Where(i => i.personName.ToLower().Contains(SearchText.ToLower()) || i.isMe).ToList();
			}
			// If the fetch returns null or has no isMe row, the previous list and switcher stay.
			// IsBusy and CurrentYear/CurrentMonth still change below.
			FillUsersData(all);

			IsBusy = false;

			CurrentYear = year;
			CurrentMonth = month;

		}

		/// <summary>
		/// Set from the person in FillMonthSwitcher and again after each fetch in GetUsersData.
		/// </summary>
		public int CurrentYear { get; set; }
		public int CurrentMonth { get; set; }

		public void FillMonthSwitcher(Person person)
		{
			// The title is the month name with year, taken from the 1st of that month. The right
			// arrow is enabled only when the month shown is not the current calendar month. For
			// example, showing month 2 while today is in month 3 of the same year enables it.
			MonthSwitcher = new SwitcherInfo()
			{
				Title = DateTimeHelper.GetMonthNameWithYear(new DateTime(person.year, person.month, 1)),
				Type = SwitcherType.User,
				Color = Color.White,
				Month = person.month,
				Year = person.year,
				LeftButtonImage = "chevron_left_white.png",
				RightButtonImage = "chevron_right_white.png",
				LeftButtonClicked = new Command(DecreaseMonth),
				RightButtonClicked = new Command(IncreaseMonth),
				RightButtonIsEnabled = person.month != DateTime.Now.Month || person.year != DateTime.Now.Year,
				BackgroundColor = Styles.BlueColor
			};
			CurrentYear = person.year;
			CurrentMonth = person.month;
		}

    [Hockey]
    public void DecreaseMonth()
		{
			IsBusy = true;
			// Month 1 wraps to month 12 of Year - 1. Any other month just decrements, so 7 becomes
			// 6 in the same year.
			if (MonthSwitcher.Month == 1)
			{
				GetUsersData(MonthSwitcher.Year - 1, 12);
			}
			else
			{
				GetUsersData(MonthSwitcher.Year, MonthSwitcher.Month - 1);
			}
		}

    [Hockey]
    public void IncreaseMonth()
		{
			var today = DateTime.Now;
			// Moving past the current calendar month is refused, matching the disabled right
			// arrow. IsBusy is set only after this check, so a refused tap leaves it unchanged.
			if (MonthSwitcher.Year == today.Year && MonthSwitcher.Month == today.Month)
			{
				return;
			}

			IsBusy = true;

			// Month 12 wraps to month 1 of Year + 1. Any other month just increments.
			if (MonthSwitcher.Month == 12)
			{
				GetUsersData(MonthSwitcher.Year + 1, 1);
			}
			else
			{
				GetUsersData(MonthSwitcher.Year, MonthSwitcher.Month + 1);
			}
		}
	}
}
