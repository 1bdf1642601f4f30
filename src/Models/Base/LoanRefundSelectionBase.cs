using System.Collections.Generic;

namespace drarolix.Models.Base
{
    /// <summary>
    /// Pairs a loan application id with the loan rows offered for selection.
    /// </summary>
    public class LoanRefundSelectionBase
    {
        public long LOANA_LoanApplicationId { get; set; }
        public List<LoanPaymentInformationItem> Items { get; set; }
    }
}
