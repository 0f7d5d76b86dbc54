using System;
using Xamarin.Forms;

namespace Core.Views
{
	/// <summary>
	/// Uses fadepercent to toggle opacity on disable/enabled property on cell and child views
	/// </summary>
	public class OpacityConverter : IValueConverter
	{
		public OpacityConverter()
		{
		}

		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			try
			{
				// true gives full opacity and false gives 0.4. Null or a non-bool fails the cast
				// and falls back to 1.0.
				var isEnabled = (bool)value;
				return (isEnabled ? 1.0 : .4);
			}
			catch
			{
				return 1.0;
			}
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// Always 1.0, whatever comes back.
			return 1.0;
		}

	}
}
