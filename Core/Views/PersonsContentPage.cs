using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Core.Models;
using Xamarin.Forms;

namespace Core.Views
{
	/// <summary>
	/// List page fed by the bound Persons collection. The search box filters the list once typing
	/// pauses.
	/// </summary>
	public class PersonsContentPage<T> : ContentPage where T:INameable
	{
		public BindableProperty PersonsDataProperty = BindableProperty.Create("Persons", typeof(object), typeof(PersonsContentPage<T>), null, BindingMode.OneWay, null, UsersChanged);

		public ExtendedListView usersListView;
		/// <summary>
		/// This field is static, so every page with the same T shares one list.
		/// </summary>
		public static ObservableCollectionFast<T> _persons; 
		string _updateScreenString;
		const double _updateScreenTimer = 1000;
		DateTime _updateScreenToken = DateTime.MinValue;
		public PersonsContentPage() : base()
		{
			SetBinding(PersonsDataProperty, new Binding("Persons",
											BindingMode.Default,
											null,
											null));
		}

		/// <summary>
		/// A null value is ignored and the previous list stays. A new list resets the view to
		/// unfiltered.
		/// </summary>
		static void UsersChanged(BindableObject bindable, object oldValue, object newValue)
		{
			if (newValue != null)
			{
				_persons = newValue as ObservableCollectionFast<T>;
				var page = (PersonsContentPage<T>)bindable;
				page.UpdateScreen();
			}
		}

		/// <summary>
		/// Typing inside the window only pushes the deadline forward. For example, keys at 0, 400
		/// and 900 ms filter with the last text at about 1900 ms.
		/// </summary>
		public void OnSearchTextChanged(object sender, TextChangedEventArgs e)
		{
			if (DateTime.Now > _updateScreenToken.AddMilliseconds(_updateScreenTimer))
			{
				_updateScreenString = e.NewTextValue;
				Device.BeginInvokeOnMainThread(UpdateScreenAsync);
			}
			else
			{
				_updateScreenString = e.NewTextValue;
				_updateScreenToken = DateTime.Now;
			}
		}
		/// <summary>
		/// Polls every 100 ms until a full second passes with no new keystroke.
		/// </summary>
		async void UpdateScreenAsync()
		{
			_updateScreenToken = DateTime.Now;
			while (DateTime.Now < _updateScreenToken.AddMilliseconds(_updateScreenTimer))
			{
				await Task.Delay(100);
			}

			UpdateScreen(_updateScreenString);
		}

		public void UpdateScreen(string searchText = null)
		{
			if (usersListView != null)
			{
				if (string.IsNullOrWhiteSpace(searchText))
				{
					usersListView.ItemsSource = _persons;
				}
				else
				{
					// When searching an empty list, the current view is left unchanged.
					if(_persons != null && _persons.Count > 0)
					{
						// Case-insensitive substring match on Name.
						List<T> filteredPersons = _persons.Where(i => i.Name.ToLower().Contains(searchText.ToLower())).ToList();
						usersListView.ItemsSource =filteredPersons;
					}
				}
			}
		}
	}

}
