/*
 * Chooses a payment mode by its code for a loan application, with a bank account id.
 */
using drarolix.Models.Base;

namespace drarolix.Models.Request
{
    public class LoanApplicationPaymentModeAppRequest : BaseRequest
    {
        public long LOANA_LoanApplication_Id { get; set; }
        public string PaymentMode_Code { get; set; }
        public long PERS_BankingAccount_ID { get; set; }
    }
}
