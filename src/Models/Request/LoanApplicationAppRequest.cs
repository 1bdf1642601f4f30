/*
 * Sends a loan application id, its principal and a bank account id; both ids are longs.
 */
using drarolix.Models.Base;

namespace drarolix.Models.Request
{
    public class LoanApplicationAppRequest : BaseRequest
    {
        public long LOANA_LoanApplication_Id { get; set; }
        public decimal Principal { get; set; }
        public long PERS_BankingAccount_ID { get; set; }
    }
}
