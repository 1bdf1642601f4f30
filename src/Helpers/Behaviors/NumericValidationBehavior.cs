using System.Globalization;

namespace drarolix.Helpers.Behaviors
{
    /// <summary>
    /// An entry validation whose text must read as a number.
    /// </summary>
    public class NumericValidationBehavior : EntryValidationBehavior
    {
        protected override bool IsValid(string text)
        {
            return decimal.TryParse(text, NumberStyles.Number, CultureInfo.CurrentCulture, out _);
        }
    }
}
