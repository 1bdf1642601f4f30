using drarolix.Models.Base;
using System.Collections.Generic;

namespace drarolix.Models.Request
{
    /// <summary>
    /// The vouchers to pay and how: from a savings account, or with a loan over a term.
    /// </summary>
    public class PublicServicePaymentAppRequest : BaseRequest
    {
        public List<string> ReferenceIds { get; set; }
        public decimal Amount { get; set; }
        public int? SAV_SavingsAccount_Id { get; set; }
        public int LoanTermPeriodicity { get; set; }
    }
}
