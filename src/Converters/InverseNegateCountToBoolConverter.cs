using System;
using System.Globalization;
using Xamarin.Forms;

namespace drarolix.Converters
{
    /// <summary>
    /// The negation of InverseCountToBoolConverter: true when the count is above zero.
    /// </summary>
    public class InverseNegateCountToBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is int count && count > 0;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
