/*
 * Describes a withdrawal from one savings account, with an amount, a commission amount and detail
 * text.
 */
using drarolix.Models.Base;

namespace drarolix.Models.Request
{
    public class WithdrawalAccountAppRequest : BaseRequest
    {
        public int SAV_SavingsAccount_Id { get; set; }
        public decimal Amount { get; set; }
        public decimal CommissionAmount { get; set; }
        public string Detail { get; set; }
    }
}
