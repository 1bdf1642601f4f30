using System;
using System.Globalization;
using Xamarin.Forms;

namespace drarolix.Converters
{
    /// <summary>
    /// True when the count is zero (or missing), so an empty-list message shows only for an empty
    /// list.
    /// </summary>
    public class InverseCountToBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !(value is int count) || count == 0;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
