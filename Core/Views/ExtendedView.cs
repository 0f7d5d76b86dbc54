/*
 * Declares a View that carries styling values: background color, border color, border thickness,
 * corner radius, LeftColor and LeftColorWidth. Each value is backed by a static BindableProperty
 * and exposed through a wrapper that calls GetValue and SetValue. The code shown only stores these
 * values; nothing here draws them. The colors default to Transparent and the integers to 0.
 */
using Xamarin.Forms;

namespace Core.Views
{
	public class ExtendedView: View
	{

		/// <summary>
		/// This is a separate property named "BackgroundColor". The property below hides the
		/// inherited BackgroundColor, so a value set through this type goes to this property and
		/// not to the base one.
		/// </summary>
		public static readonly BindableProperty BackgroundColorProperty = BindableProperty.Create("BackgroundColor", typeof(Xamarin.Forms.Color), typeof(ExtendedView), Color.Transparent);

		public static readonly BindableProperty BorderColorProperty = BindableProperty.Create("BorderColor", typeof(Xamarin.Forms.Color), typeof(ExtendedView), Color.Transparent);

		public static readonly BindableProperty BorderThicknessProperty = BindableProperty.Create("BorderThickness", typeof(int), typeof(ExtendedView), 0);

		public static readonly BindableProperty CornerRadiusProperty = BindableProperty.Create("CornerRadius", typeof(int), typeof(ExtendedView), 0);

		public static readonly BindableProperty LeftColorWidthProperty = BindableProperty.Create ("LeftColorWidth", typeof(int), typeof(ExtendedView), 0);
		public static readonly BindableProperty LeftColorProperty =  BindableProperty.Create ("LeftColor", typeof(Color), typeof(ExtendedView), Color.Transparent);

		public ExtendedView() 
		{
		}

		/// <summary>
		/// Declared without new or override, so this hides View.BackgroundColor only for code that
		/// uses the ExtendedView type; code that holds the object as View or VisualElement reads
		/// and writes the base property instead.
		/// </summary>
		public Xamarin.Forms.Color BackgroundColor
		{
			// The cast holds because BackgroundColorProperty was created with type Color and a
			// Color default.
			get { return (Xamarin.Forms.Color)GetValue(BackgroundColorProperty); }
			set { SetValue(BackgroundColorProperty, value); }
		}

		public Xamarin.Forms.Color BorderColor
		{
			get { return (Xamarin.Forms.Color)GetValue(BorderColorProperty); }
			set { SetValue(BorderColorProperty, value); }
		}

		public int BorderThickness
		{
			get { return (int)GetValue(BorderThicknessProperty); }
			set { SetValue(BorderThicknessProperty, value); }
		}

		public int CornerRadius
		{
			get { return (int)GetValue(CornerRadiusProperty); }
			set { SetValue(CornerRadiusProperty, value); }
		}
		public int LeftColorWidth
		{
			get { return (int)GetValue(LeftColorWidthProperty); }
			set { SetValue(LeftColorWidthProperty, value); }
		}
		public Xamarin.Forms.Color LeftColor
		{
			get { return (Xamarin.Forms.Color)GetValue(LeftColorProperty); }
			set { SetValue(LeftColorProperty, value); }
		}
	
	}
}
