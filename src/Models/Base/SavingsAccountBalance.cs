/*
 * Wraps a single TeledolarSinpeCalculations value for a savings account.
 */
namespace drarolix.Models.Base
{
    public class SavingsAccountBalance
    {
        public TeledolarSinpeCalculations TELEDOLAR_SinpeCalculations { get; set; }
    }
}
