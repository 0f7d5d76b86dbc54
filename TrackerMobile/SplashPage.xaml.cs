/*
 * Splash page code-behind. It loads its XAML and sets an empty back-button title for pages pushed
 * on top of it.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TrackerMobile
{
	/// <summary>
	/// Splash page.
	/// </summary>
	public partial class SplashPage : ContentPage
	{
    [Hockey]
		public SplashPage()
		{
			InitializeComponent();
			NavigationPage.SetBackButtonTitle(this, string.Empty);
		}
	}
}
