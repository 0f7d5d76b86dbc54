/*
 * Image subclass that adds two one-way bindable properties, border thickness (default 0) and
 * border color (default white), backed by SetValue and GetValue; the shown code only stores these
 * values and draws nothing.
 */
using Xamarin.Forms;

namespace Core.Views
{
	public class CircleImage: Image
	{
		public static readonly BindableProperty BorderThicknessProperty =
			BindableProperty.Create<CircleImage, int>(p => p.BorderThickness, 0, BindingMode.OneWay);

		public static readonly BindableProperty BorderColorProperty =
			BindableProperty.Create<CircleImage, Color>(p => p.BorderColor, Color.White, BindingMode.OneWay);

		public CircleImage ()
		{}            

		public int BorderThickness
		{
			set { SetValue(BorderThicknessProperty, value); }
			get { return (int)GetValue(BorderThicknessProperty); }
		}

		public Color BorderColor
		{
			set { SetValue(BorderColorProperty, value); }
			get { return (Color)GetValue(BorderColorProperty); }
		}

	}

}
