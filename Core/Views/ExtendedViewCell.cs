/*
 * Gives ViewCell a bindable background colour, Color.Default until set.
 */
using Xamarin.Forms;

namespace Core.Views
{
	public class ExtendedViewCell : ViewCell
	{
		public static readonly BindableProperty BackgroundColorProperty = BindableProperty.Create("BackgroundColor", typeof(Color), typeof(ExtendedViewCell), Color.Default);

		public Color BackgroundColor
		{
			// Both accessors go through the bindable property, so bindings see every change.
			get { return (Color)GetValue(BackgroundColorProperty); }
			set { SetValue(BackgroundColorProperty, value); }
		}
	}
}
