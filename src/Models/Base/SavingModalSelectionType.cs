namespace drarolix.Models.Base
{
    /// <summary>
    /// Seven contexts for a savings selection modal; Change is first and therefore the default
    /// value.
    /// </summary>
    public enum SavingModalSelectionType
    {
        Change,
        Transfer,
        Withdrawal,
        ServicePayment,
        ServiceFavoritePayment,
        ServiceFavoriteMultiplePayment,
        LoanPayment
    }
}
