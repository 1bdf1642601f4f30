/*
 * Reports one credit rule result with its name, non-compliance message and action code.
 */
namespace drarolix.Models.Base
{
    public class LoanApplicationCreditRuleEvaluation
    {
        public string LoanApplicationCreditRuleEvaluation_Name { get; set; }
        public string LoanApplicationCreditRuleEvaluation_NonComplianceMessage { get; set; }
        public int LoanApplicationCreditRuleEvaluation_NonComplianceAction { get; set; }

        /// <summary>
        /// Action 1 gives the rejection text, and every other value, including 0, gives the warning
        /// text.
        /// </summary>
        public string NonComplianceActionToString => LoanApplicationCreditRuleEvaluation_NonComplianceAction == 1 ? "Rechaza la solicitud" : "Advertencia";
    }
}
