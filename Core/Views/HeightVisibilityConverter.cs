/*
 * A binding converter that maps non-blank text to an integer taken from the parameter, or 99 when
 * no parameter is given. Null or blank values map to 0.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Core.Views
{
	public class HeightVisibilityConverter:IValueConverter
	{
		public HeightVisibilityConverter ()
		{
		}

		public object Convert (object value, Type targetType, object parameter, CultureInfo culture)
		{
			try{
				var hasText = value != null && !string.IsNullOrWhiteSpace(value.ToString());
				return hasText ? int.Parse((parameter??99).ToString()) : 0;
			}
			catch{
				// A parameter that isn't an integer lands here and gives 5.
				return 5;
			}
		}
		public object ConvertBack (object value, Type targetType, object parameter, CultureInfo culture)
		{ 
			return 1d;
		}
		}
	}
