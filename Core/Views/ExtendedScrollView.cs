/*
 * A ScrollView subclass with no added members or behavior.
 */
using Xamarin.Forms;

namespace Core.Views
{
	public class ExtendedScrollView: ScrollView
	{

		public ExtendedScrollView ()
		{
		}
	}
}
