using System;
using System.Globalization;
using Xamarin.Forms;

namespace drarolix.Converters
{
    /// <summary>
    /// Passes a bool through; anything that is not true gives false.
    /// </summary>
    public class BooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is bool flag && flag;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Convert(value, targetType, parameter, culture);
        }
    }
}
