/*
 * Loads the page's XAML layout and adds no other behaviour.
 */
using Xamarin.Forms;

namespace TrackerMobile
{
	public partial class SettingsPage : ContentPage
	{
		[Hockey]
		public SettingsPage()
		{
			InitializeComponent();
		}
	}
}
