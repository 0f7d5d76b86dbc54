/*
 * Lists INameable items in usersListView and filters them by search text after a pause in typing.
 * The Persons bindable property is bound to "Persons" on the binding context, and each non-null
 * value is stored in the static _persons and shown. Keystrokes record the text, and
 * UpdateScreenAsync waits until about a second passes with no new key before filtering by Name.
 * usersListView is a public field that must be assigned from outside, or nothing is shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Core.Models;
using Xamarin.Forms;

namespace Core.Views
{
	public class PersonsContentPage<T> : ContentPage where T:INameable
	{
		public BindableProperty PersonsDataProperty = BindableProperty.Create("Persons", typeof(object), typeof(PersonsContentPage<T>), null, BindingMode.OneWay, null, PersonsChanged);

		public ExtendedListView usersListView;
		/// <summary>
		/// Static, so every page instance with the same T shares one collection, and the most
		/// recent bound value wins.
		/// </summary>
		public static ObservableCollectionFast<T> _persons; 
		string _updateScreenString;
		const double _updateScreenDelay = 1000;
		DateTime _lastKeyTime = DateTime.MinValue;
		public PersonsContentPage() : base()
		{
			SetBinding(PersonsDataProperty, new Binding("Persons",
											BindingMode.Default,
											null,
											null));
		}

		static void PersonsChanged(BindableObject bindable, object oldValue, object newValue)
		{
			if (newValue != null)
			{
				// A value of another type leaves _persons null through the as cast.
				_persons = newValue as ObservableCollectionFast<T>;
				var page = (PersonsContentPage<T>)bindable;
				page.UpdateScreen();
			}
		}

		public void OnSearchTextChanged(object sender, TextChangedEventArgs e)
		{
			// If more than a second has passed since the last recorded key, this keystroke starts
			// a new wait loop, which then sets _lastKeyTime itself. Otherwise it only pushes the
			// deadline back, and the running loop uses the newest text. For example, keys at 0,
			// 0.3 and 0.6 s after a quiet spell start one loop that filters once, at about 1.6 s.
			if (DateTime.Now > _lastKeyTime.AddMilliseconds(_updateScreenDelay))
			{
				_updateScreenString = e.NewTextValue;
				Device.BeginInvokeOnMainThread(UpdateScreenAsync);
			}
			else
			{
				_updateScreenString = e.NewTextValue;
				_lastKeyTime = DateTime.Now;
			}
		}
		async void UpdateScreenAsync()
		{
			_lastKeyTime = DateTime.Now;
			// Polls every 100 ms instead of resetting a timer, so the filter runs up to about 100
			// ms after the deadline.
			while (DateTime.Now < _lastKeyTime.AddMilliseconds(_updateScreenDelay))
			{
				await Task.Delay(100);
			}

			UpdateScreen(_updateScreenString);
		}

		public void UpdateScreen(string searchText = null)
		{
			if (usersListView != null)
			{
				// Empty or whitespace text shows the bound collection itself rather than a
				// filtered copy.
				if (string.IsNullOrWhiteSpace(searchText))
				{
					usersListView.ItemsSource = _persons;
				}
				else
				{
					// With no persons, the list keeps whatever it showed before.
					if(_persons != null && _persons.Count > 0)
					{
						// Matches anywhere in Name and ignores case through ToLower, so "bc"
						// matches "ABC". The result is a new List, so it does not follow later
						// changes to _persons.
						List<T> filteredPersons = _persons.Where(i => i.Name.ToLower().Contains(searchText.ToLower())).ToList();
						usersListView.ItemsSource =filteredPersons;
					}
				}
			}
		}
	}

}
