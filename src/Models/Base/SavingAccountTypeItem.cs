/*
 * Holds a savings account type id with int flags for whether it is active and whether savings may
 * pay loans.
 */
namespace drarolix.Models.Base
{
    public class SavingAccountTypeItem
    {
        public int SAV_SavingsAccountType_Id { get; set; }
        public int SavingsAccountType_Active { get; set; }
        public int SavingsOnlineServiceDefinition_AllowLoanPaymentWithSavings { get; set; }
    }
}
