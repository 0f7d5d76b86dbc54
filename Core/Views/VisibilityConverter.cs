/*
 * Binding converters from a value to a visibility flag: an int maps to false only when zero, while
 * any other value maps to true. InVisibilityConverter negates that result.
 */
using System;
using System.Text;
using Xamarin.Forms;

namespace Core.Views
{
    public class VisibilityConverter : IValueConverter
    {
        public virtual object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {

                bool isVisible = true;

                // A null value makes GetType throw; the catch turns that into true, so null shows
                // as visible.
                if (value.GetType() == typeof(int)){
                    int intValue = (int)value;

                    isVisible = intValue != 0;
                }

                return isVisible;
            }
            catch
            {
                return true;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Returns 1.0 for any input.
            return 1.0;
        }
    }

    public class InVisibilityConverter : VisibilityConverter
    {
        /// <summary>
        /// For example, 0 gives true, 5 gives false and null gives false.
        /// </summary>
        public override object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            bool isVisible = (bool)base.Convert(value, targetType, parameter, culture);
            return !isVisible;
        }
    }
}
