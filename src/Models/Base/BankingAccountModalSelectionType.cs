namespace drarolix.Models.Base
{
    /// <summary>
    /// Four contexts for a banking account selection modal; Withdrawal is the default value.
    /// </summary>
    public enum BankingAccountModalSelectionType
    {
        Withdrawal,
        LoanPayment,
        LoanaRequest,
        GiftCardRedeem
    }
}
