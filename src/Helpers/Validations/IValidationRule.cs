/*
 * Contract for a rule that checks a T value and holds a settable message.
 */
namespace drarolix.Helpers.Validations
{
    public interface IValidationRule<T>
    {
        string ValidationMessage { get; set; }

        bool Check(T value);
    }
}
