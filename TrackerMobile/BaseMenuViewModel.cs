/*
 * Shared menu logic. When the bound list selects an item, the item's OnSelected action runs and
 * the selection is cleared. Pages opened from the menu are cached by Pages key and reused as the
 * root page. Reopening the current key pops to root, closes the menu and refreshes the view model
 * on display.
 */
using Core.Logging;
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace TrackerMobile
{
	public abstract class BaseMenuViewModel : Core.CoreViewModel
	{
		/// <summary>
		/// Key of the page now shown. Subclasses set it in InitialPageSet, and OpenFromCache
		/// compares against it.
		/// </summary>
		protected Pages current;
		private MenuItem _selectedMenuItem;
		private string _logoImage;

		public abstract void InitialPageSet(Page initialPage);

		protected Dictionary<Pages, Page> CachedPages = new Dictionary<Pages, Page>();

		protected BaseMenuViewModel()
		{
			if (App.AppSettings != null)
			{
				LogoImage = "main_logo.png";
			}
		}

		public List<MenuItem> MenuItems { get; set; }

		public MenuItem SelectedMenuItem
		{
			get
			{
				return _selectedMenuItem;
			}
			set
			{
				if (value != null)
				{
					if (value.OnSelected != null)
						value.OnSelected();

					// Resetting to null and raising the change lets the same item be picked again
					// later.
					_selectedMenuItem = null;
					raisePropertyChanged("SelectedMenuItem");
				}
			}
		}

		public string LogoImage
		{
			get
			{
				return _logoImage;
			}
			set
			{
				_logoImage = value;
				raisePropertyChanged("LogoImage");
			}
		}

		protected async void logout()
		{
			var confirmed = await DisplayAlertPrompt("Выход", "Вы уверены что хотите выйти?", "Выход", "Отменить");
			if (confirmed)
			{
				Logger.Trace("Logging out", "logout");
				App.Instance.LogOut();
			}
		}

		public async void OpenFromCache<T>(Pages pageType) where T : Core.CoreViewModel
		{
			if (pageType == current)
			{
				await App.Instance.Navigation.PopToRootAsync();
				App.Instance.CloseMenu();
				RefreshCurrentPage();
			}
			else {
				if (CachedPages.ContainsKey(pageType))
				{
					App.Instance.SetRootPage(CachedPages[pageType]);
				}
				else
				{
					// On the first open, the callback stores the new page under pageType, and
					// later opens reuse that instance.
					App.Instance.SetRootPage<T>((page) => { CachedPages.Add(pageType, page); });
				}
				current = pageType;
				RefreshCurrentPage();
			}
		}

		private void RefreshCurrentPage()
		{
			if (CachedPages.ContainsKey(current))
			{
				var page = CachedPages[current];
				// Only a NavigationPage root is refreshed, through the view model bound to its top
				// page. Other cached pages are left as they are.
				var navPage = page as NavigationPage;
				if (navPage != null)
				{
					page = navPage.CurrentPage;
					var viewModel = page.BindingContext as Core.CoreViewModel;
					if (viewModel != null)
					{
						viewModel.Refresh();
					}
				}
			}
		}
	}
}
