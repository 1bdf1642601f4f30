/*
 * Two kinds of number, Percentage and Amount; Percentage is zero and so the default.
 */
namespace drarolix.Helpers.Validations
{
    public enum NumberType
    {
        Percentage,
        Amount
    }
}
