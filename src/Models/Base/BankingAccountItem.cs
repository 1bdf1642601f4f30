/*
 * One bank account: a 64-bit id, its number, description, account type text, display form,
 * institution name, and a nullable integer default-account field.
 */
namespace drarolix.Models.Base
{
    public class BankingAccountItem
    {
        public long PERS_BankingAccount_ID { get; set; }
        public string BankingAccount_Number { get; set; }
        public string BankingAccount_Description { get; set; }
        public string BankingAccount_TrfAccountType { get; set; }
        public int? BankingAccount_DefaultAccount { get; set; }
        public string BankingAccount_CustomerDisplayAccount { get; set; }
        public string FinancialInstitution_Name { get; set; }
    }
}
