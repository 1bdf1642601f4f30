/*
 * Carries a loan application's id, its amounts, term, quota and status, plus the chosen payment
 * mode and bank account. LoanApplicationAppResponse returns it as LOANA_LoanApplication, together
 * with the credit rule evaluations.
 */
namespace drarolix.Models.Base
{
    /// <summary>
    /// A loan application with the figures the credit evaluation works out.
    /// </summary>
    public class LoanApplicationItem
    {
        /// <summary>
        /// A long, matching LOANA_LoanApplication_Id in the loan application requests.
        /// </summary>
        public long LOANA_LoanApplication_Id { get; set; }
        public decimal Principal { get; set; }
        public decimal AnticipatedInterestAmount { get; set; }
        public decimal LoanRefundAmount { get; set; }
        public decimal Charges { get; set; }
        public decimal DisbursmentNetAmount { get; set; }
        public int Term { get; set; }
        public decimal Quota { get; set; }
        public PaymentModeItem PaymentMode { get; set; }
        public BankingAccountItem BankingAccount { get; set; }
        /// <summary>
        /// Plain text rather than an enum, so any status string passes through.
        /// </summary>
        public string LoanApplication_Status { get; set; }
    }
}
