using System;

namespace drarolix.Helpers.Validations
{
    /// <summary>
    /// Fails when the value lies outside MinValue..MaxValue (both included); without a message of
    /// its own it says the range as an amount or a percentage, after Type.
    /// </summary>
    public class IsValidRangeRule<T> : IValidationRule<T> where T : IComparable<T>
    {
        private string _ValidationMessage;

        public T MinValue { get; set; }

        public T MaxValue { get; set; }

        public NumberType Type { get; set; }

        public string ValidationMessage
        {
            get => _ValidationMessage ?? (Type == NumberType.Percentage
                ? $"El porcentaje debe estar entre {MinValue}% y {MaxValue}%"
                : $"El monto debe estar entre {MinValue:N2} y {MaxValue:N2}");
            set => _ValidationMessage = value;
        }

        public bool Check(T value)
        {
            return value != null && value.CompareTo(MinValue) >= 0 && value.CompareTo(MaxValue) <= 0;
        }
    }
}
