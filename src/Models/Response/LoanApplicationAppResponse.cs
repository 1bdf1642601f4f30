/*
 * Returns a loan application together with its credit rule evaluations, where an evaluation with
 * action code 1 reads as a rejection.
 */
using drarolix.Models.Base;
using drarolix.Models.Interfases;
using System.Collections.Generic;

namespace drarolix.Models.Response
{
    public class LoanApplicationAppResponse : IResponse
    {
        public BaseCallInfo SessionTag { get; set; }
        public List<LoanApplicationCreditRuleEvaluation> CreditRuleEvaluations { get; set; }
        public LoanApplicationItem LOANA_LoanApplication { get; set; }
    }
}
