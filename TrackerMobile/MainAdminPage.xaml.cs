/*
 * Admin page code-behind that loads its XAML and stores the list view in usersListView.
 */
using Core.Models;
using Core.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TrackerMobile
{
	public partial class MainAdminPage : PersonsContentPage<Person>
	{
    [Hockey]
    public MainAdminPage ()
		{
			InitializeComponent();
      // Must follow InitializeComponent, which creates UsersListView.
      usersListView = UsersListView;
		}
	}
}
