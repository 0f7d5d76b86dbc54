/*
 * Code-behind for the menu page. It only loads its XAML layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TrackerMobile
{
	public partial class MenuPage : ContentPage
	{
		public MenuPage()
		{
			this.InitializeComponent();
		}
			 
	}
}
