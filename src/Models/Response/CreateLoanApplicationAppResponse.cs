/*
 * Loan application reply: the SessionTag, the application and its additional info, availability,
 * online service definition and interest rate. It also holds two separate
 * LoanPaymentInformationItem lists, one for automatic refunds and one for loans available for
 * refund. The consolidation flag stays false until set.
 */
using drarolix.Models.Base;
using drarolix.Models.Interfases;
using System.Collections.Generic;


namespace drarolix.Models.Response
{
    public class CreateLoanApplicationAppResponse : IResponse
    {
        public BaseCallInfo SessionTag { get; set; }
        public LoanApplicationItem LOANA_LoanApplication { get; set; }
        public LoanApplicationAdditionalInfo LOANA_LoanApplicationAdditionalInfo { get; set; }
        public DefAvailabilityInfo LOANA_DefAvailability { get; set; }
        public LoanTypeOnlineServiceDefinition LoanTypeOnlineServiceDefinition { get; set; }
        public List<LoanPaymentInformationItem> AutomaticLoanRefund { get; set; }
        public List<LoanPaymentInformationItem> LoanAvaiableForRefund { get; set; }
        public LoanTypeInterestRate LoanTypeInterestRate { get; set; }
        public bool Parameter_AllowMassiveLoanConsolidation { get; set; }
    }
}
