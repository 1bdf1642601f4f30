/*
 * Holds a payment mode's code and name, with a flag for whether it needs a bank account.
 */
namespace drarolix.Models.Base
{
    public class PaymentModeItem
    {
        public string PaymentMode_Code { get; set; }
        public string PaymentMode_Name { get; set; }
        public bool PaymentMode_RequiresBankingAccount { get; set; }
    }
}
