/*
 * Holds two decimal fee amounts, one for the company and one for Teledolar.
 */
namespace drarolix.Models.Base
{
    public class TeledolarSinpeCalculations
    {
        public decimal CompanySinpeFeeAmount { get; set; }
        public decimal TeledolarSinpeFeeAmount { get; set; }
    }
}
