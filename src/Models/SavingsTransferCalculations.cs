/*
 * Holds the figures of one savings transfer: source and destination accounts, amounts, commission,
 * detail text, new balances for both sides, the withdrawal calculation reply and the account type.
 * Three flags mark whether interest, commission and interest retention apply. Nothing here keeps a
 * flag and its amount consistent.
 */
using drarolix.Models.Base;
using drarolix.Models.Response;

namespace drarolix.Models
{
    public class SavingsTransferCalculations
    {
        public SavingsAccountItem FromSavingSelected { get; set; }
        public SavingsAccountItem ToSavingSelected { get; set; }
        public decimal TransactionAmount { get; set; }
        public decimal CommissionAmount { get; set; }
        public string TransferDetail { get; set; }
        public decimal FromNewCapitalBalance { get; set; }
        public decimal ToNewCapitalBalance { get; set; }
        public CalculateSavingsAppResponse WithdrawalCalculations { get; set; }
        public SavingAccountTypeItem SavingType { get; set; }
        public bool InterestEnabled { get; set; }
        public decimal NewInterestBalance { get; set; }
        public decimal RetainInterestBalance { get; set; }
        public decimal ToNewInterestBalance { get; set; }
        public decimal InterestAmountTransaction { get; set; }
        public bool CommisionAmountEnabled { get; set; }
        public bool RetainInterestEnabled { get; set; }
    }
}
