/*
 * Loads the XAML first, since that sets UsersListView, then passes it to the generic
 * PersonAttendance base page.
 */
using Core.Models;
using Core.Views;

namespace TrackerMobile
{
	public partial class AttendancePage : PersonsContentPage<PersonAttendance>
	{
		[Hockey]
		public AttendancePage()
		{
			InitializeComponent();
			usersListView = UsersListView;
		}
	}
}
