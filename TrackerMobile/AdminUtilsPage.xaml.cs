/*
 * Content page whose constructor only loads its XAML-defined layout.
 */
using Xamarin.Forms;

namespace TrackerMobile
{
	public partial class AdminUtilsPage : ContentPage
	{
		[Hockey]
		public AdminUtilsPage()
		{
			InitializeComponent();
		}
	}
}
