/*
 * Sends a loan application id with its LoanPaymentInformationItem rows, each carrying its
 * IsChecked flag.
 */
using drarolix.Models.Base;
using System.Collections.Generic;

namespace drarolix.Models.Request
{
    public class UpdateLoanPaymentAppRequest : BaseRequest
    {
        public long LOANA_LoanApplication_Id { get; set; }
        public List<LoanPaymentInformationItem> LoanPaymentList { get; set; }
    }
}
