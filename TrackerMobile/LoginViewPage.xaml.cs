/*
 * Login page view, built from its XAML and shown without a navigation bar.
 */
using Xamarin.Forms;
using XLabs.Forms.Mvvm;
using Core.Logging;

namespace TrackerMobile
{
    public partial class LoginViewPage : ContentPage
    {
        [Hockey]
		public LoginViewPage()
		{
			InitializeComponent();
		    NavigationPage.SetHasNavigationBar(this, false);
		}
    }
}
