namespace drarolix.Models.Base
{
    /// <summary>
    /// Holds a savings account's ids and number, with its available, capital and interest balances
    /// as decimals. Nothing in this class enforces any relation among the three balances.
    /// </summary>
    public class SavingsAccountItem
    {
        public int SAV_SavingsAccount_Id { get; set; }
        public int SAV_SavingsAccountType_Id { get; set; }
        public string SavingsAccount_Number { get; set; }
        public decimal SavingsAccount_AvailableBalance { get; set; }
        public decimal SavingsAccount_CapitalBalance { get; set; }
        public decimal SavingsAccount_InterestBalance { get; set; }
    }
}
