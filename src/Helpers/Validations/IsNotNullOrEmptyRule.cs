namespace drarolix.Helpers.Validations
{
    /// <summary>
    /// Fails for a null value and for an empty string.
    /// </summary>
    public class IsNotNullOrEmptyRule<T> : IValidationRule<T>
    {
        public string ValidationMessage { get; set; }

        public bool Check(T value)
        {
            return value != null && !(value is string text && string.IsNullOrEmpty(text));
        }
    }
}
