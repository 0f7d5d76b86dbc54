/*
 * Code-behind for a content view that only loads its XAML layout.
 */
using Xamarin.Forms;
using Core.Models;

namespace Core.Views
{
	public partial class HeaderShort : ContentView
	{
		
		public HeaderShort()
		{
			InitializeComponent();
		}
	}
}
