using System;
using System.Globalization;
using Xamarin.Forms;

namespace Core
{
	/// <summary>
	/// Inverts a boolean binding value; other values pass through unchanged
	/// </summary>
	public class InvertBooleanConverter : IValueConverter
	{
		public InvertBooleanConverter()
		{
		}
		/// <summary>
		/// Only bool values are inverted. Null and every other type pass through unchanged.
		/// </summary>
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			if (value is bool)
			{
				return !((bool)value);
			}
			return value;
		}
		/// <summary>
		/// Returns the value as received, without inverting it.
		/// </summary>
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return value;
		}
	}
}
