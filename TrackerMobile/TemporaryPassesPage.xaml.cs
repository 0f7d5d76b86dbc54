/*
 * Loads the XAML, then passes its list view to the generic PersonWithPass base page.
 */
using Core.Models;
using Core.Views;

namespace TrackerMobile
{
	public partial class TemporaryPassesPage : PersonsContentPage<PersonWithPass>
	{
		[Hockey]
		public TemporaryPassesPage()
		{
			InitializeComponent();
			usersListView = UsersListView;
		}
	}
}
