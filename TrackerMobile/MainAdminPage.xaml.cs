using Core.Models;
using Core.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TrackerMobile
{
	public partial class MainAdminPage : PersonsContentPage<Person>
	{
    [HockeyAttribute]
    public MainAdminPage ()
		{
			InitializeComponent();
      usersListView = UsersListView;
		}
	}
}
