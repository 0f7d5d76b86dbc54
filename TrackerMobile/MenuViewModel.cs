/*
 * Builds the side menu for the signed-in identity. Admins get six entries, including
 * administration and reports, and other users get four. Each entry opens its page through
 * OpenFromCache with a Pages key and a view model type. InitialPageSet registers the first page
 * under the key that matches the role.
 */
using System.Collections.Generic;
using Xamarin.Forms;

namespace TrackerMobile
{	
	public class MenuViewModel : BaseMenuViewModel
    {
        public MenuViewModel()
		{
			// Runs after the base constructor, so this logo replaces main_logo.png whenever the
			// base set it.
			LogoImage = "logo_menu.jpg";
			
			if (App.Instance.Identity.IsAdmin)
			{
				MenuItems = new List<MenuItem> {
					new MenuItem { MenuText = "Трекер", OnSelected = openMainAdminPage },
					new MenuItem { MenuText = "Кто где?", OnSelected = openWhoWherePage },
					new MenuItem { MenuText = "Администрирование", OnSelected = openAdminUtilsPage },
					new MenuItem { MenuText = "Отчеты", OnSelected = openReportsPage },
					new MenuItem { MenuText = "Настройки", OnSelected = openSettingsPage },
					new MenuItem { MenuText = "Выход", OnSelected = logout }
				};
			}
			else
			{
				MenuItems = new List<MenuItem> {
					new MenuItem { MenuText = "Трекер", OnSelected = openMainUserPage },
					new MenuItem { MenuText = "Кто где?", OnSelected = openWhoWherePage },
					new MenuItem { MenuText = "Настройки", OnSelected = openSettingsPage },
					new MenuItem { MenuText = "Выход", OnSelected = logout }
				};
			}
		}

		private void openMainUserPage()
		{
			OpenFromCache<MainUserViewModel>(Pages.MainUser);
		}

		private void openMainAdminPage()
		{
			OpenFromCache<MainAdminViewModel>(Pages.MainAdmin);
		}

		private void openSettingsPage()
		{
			OpenFromCache<SettingsViewModel>(Pages.Settings);
		}

		private void openReportsPage()
		{
			OpenFromCache<ReportsViewModel>(Pages.Reports);
		}

		private void openAdminUtilsPage()
		{
			OpenFromCache<AdminUtilsViewModel>(Pages.AdminUtils);
		}

		private void openWhoWherePage()
		{
			OpenFromCache<WhoWhereViewModel>(Pages.WhoWhere);
		}

		public override void InitialPageSet(Page initialPage)
		{
			if (App.Instance.Identity.IsAdmin)
			{
				// The start page is registered under the Tracker entry's key. Choosing Tracker
				// first then pops to root and refreshes instead of building a second page.
				CachedPages.Add(Pages.MainAdmin, initialPage);
				current = Pages.MainAdmin;
			}
			else
			{
				CachedPages.Add(Pages.MainUser, initialPage);
				current = Pages.MainUser;
			}
		}
    }
}
