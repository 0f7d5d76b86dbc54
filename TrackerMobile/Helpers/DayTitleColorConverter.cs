/*
 * Maps a bound boolean to a title color, true to blue and false to green; converting back passes
 * the value through unchanged.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace TrackerMobile.Helpers
{
	public class DayTitleColorConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return (bool)value ? Styles.BlueColor : Styles.GreenColor;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return value;
		}
	}
}
