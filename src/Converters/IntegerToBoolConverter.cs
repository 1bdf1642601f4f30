using System;
using System.Globalization;
using Xamarin.Forms;

namespace drarolix.Converters
{
    /// <summary>
    /// Reads an integer flag as a bool: any value other than zero is true.
    /// </summary>
    public class IntegerToBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value != null && System.Convert.ToInt64(value, culture) != 0;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is bool flag && flag ? 1 : 0;
        }
    }
}
