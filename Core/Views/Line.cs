/*
 * Declares a View that stores line settings as bindable properties: Color, Thickness,
 * UsePixelMeasure and four side flags. Each wrapper property reads and writes its backing
 * BindableProperty. Nothing in this class draws the line or reads these values itself.
 */
using Xamarin.Forms;

namespace Core.Views
{
	public class Line : View
	{
		public static readonly BindableProperty ColorProperty =
			BindableProperty.Create ("Color", typeof(Color), typeof(Line), Color.Black);

		/// <summary>
		/// Uses the generic overload, which takes the property name from the lambda; the default is
		/// true.
		/// </summary>
		public static readonly BindableProperty UsePixelMeasureProperty =
			BindableProperty.Create<Line, bool> (p => p.UsePixelMeasure, true);

		/// <summary>
		/// The default Thickness(1) sets all four sides to 1.
		/// </summary>
		public static readonly BindableProperty ThicknessProperty =
			BindableProperty.Create<Line, Thickness> (p => p.Thickness, new Thickness(1));

		/// <summary>
		/// All four side flags default to false, so none is set until assigned.
		/// </summary>
		public static readonly BindableProperty DrawLeftProperty =
			BindableProperty.Create<Line, bool> (p => p.DrawLeft, false);
		public static readonly BindableProperty DrawBottomProperty =
			BindableProperty.Create<Line, bool> (p => p.DrawBottom, false);
		public static readonly BindableProperty DrawTopProperty =
			BindableProperty.Create<Line, bool> (p => p.DrawTop, false);
		public static readonly BindableProperty DrawRightProperty =
			BindableProperty.Create<Line, bool> (p => p.DrawRight, false);

		public Line ()
		{
		}

		public Color Color
		{
			get { return (Color)GetValue(ColorProperty); }
			set { SetValue(ColorProperty, value); }
		}

		public bool UsePixelMeasure
		{
			get { return (bool)GetValue(UsePixelMeasureProperty); }
			set { SetValue(UsePixelMeasureProperty, value); }
		}

		public Thickness Thickness
		{
			get { return (Thickness)GetValue(ThicknessProperty); }
			set { SetValue(ThicknessProperty, value); }
		}

		public bool DrawLeft
		{
			get { return (bool)GetValue(DrawLeftProperty); }
			set { SetValue(DrawLeftProperty, value); }
		}
		public bool DrawBottom
		{
			get { return (bool)GetValue(DrawBottomProperty); }
			set { SetValue(DrawBottomProperty, value); }
		}
		public bool DrawTop
		{
			get { return (bool)GetValue(DrawTopProperty); }
			set { SetValue(DrawTopProperty, value); }
		}
		public bool DrawRight
		{
			get { return (bool)GetValue(DrawRightProperty); }
			set { SetValue(DrawRightProperty, value); }
		}
	}
}
