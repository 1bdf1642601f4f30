namespace drarolix.Models.Base
{
    /// <summary>
    /// Six loan operations, from info lookup to processing a payment; GetLoanOperationInfo is the
    /// default.
    /// </summary>
    public enum LoanAction
    {
        GetLoanOperationInfo,
        GetLoanTypeList,
        GetLoanOperationSimulation,
        CalculateLoanPayment,
        GetLoanOperationListForPayment,
        ProcessLoanPayment
    }
}
