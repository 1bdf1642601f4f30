using drarolix.Models.Base;
using drarolix.Models.Interfases;
using System.Collections.Generic;

namespace drarolix.Models.Response
{
    public class PublicServicePaymentAppResponse : IResponse
    {
        public BaseCallInfo SessionTag { get; set; }
        public List<PendingVoucherItem> PendingVouchers { get; set; }
        /// <summary>
        /// The loan that may pay the vouchers: its type, maximum, term and periodicity; and the
        /// charges and quota CalculateLoanPayment works out.
        /// </summary>
        public string LoanType_Name { get; set; }
        public decimal LoanMaximumAvailableAmount { get; set; }
        public int LoanMaximumTerm { get; set; }
        public string LoanTermPeriodicityName { get; set; }
        public decimal TotalCharges { get; set; }
        public decimal LoanPaymentPeriodicity { get; set; }
    }
}
