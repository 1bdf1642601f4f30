/*
 * Pairs a loan type name with its maximum amount as a decimal.
 */
namespace drarolix.Models.Base
{
    public class DefAvailabilityInfo
    {
        public string LoanType_Name { get; set; }
        public decimal MaximumAmount { get; set; }
    }
}
