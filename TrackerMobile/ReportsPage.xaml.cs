/*
 * Loads the page's XAML layout; the constructor does nothing more.
 */
using Xamarin.Forms;

namespace TrackerMobile
{
	public partial class ReportsPage : ContentPage
	{
		[Hockey]
		public ReportsPage()
		{
			InitializeComponent();
		}
	}
}
