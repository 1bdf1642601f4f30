using System;
using System.Globalization;
using Xamarin.Forms;

namespace drarolix.Converters
{
    /// <summary>
    /// Shows a number as an amount with two decimals and group separators ("1,234.50"), and reads
    /// such a text back as a decimal (an empty or unreadable text gives 0).
    /// </summary>
    public class CurrencyConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is IFormattable number ? number.ToString("N2", culture) : value?.ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            decimal.TryParse(value as string, NumberStyles.Number, culture, out var amount);
            return amount;
        }
    }
}
