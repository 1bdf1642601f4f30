/*
 * Sends a LoanAction on a loan operation, with a savings account id, amount, description and
 * payment mode text, plus a flag that marks the amount as additional amortization.
 */
using drarolix.Models.Base;

namespace drarolix.Models.Request
{
    public class LoanTransactionAppRequest : BaseRequest
    {
        public LoanAction Action { get; set; }
        public string LoanOperation_AppId { get; set; }
        public int SAV_SavingsAccount_Id { get; set; }
        public bool IsAdditionalAmortizationAmount { get; set; }
        public decimal Amount { get; set; }
        public string Description { get; set; }
        public string PaymentMode { get; set; }
    }
}
