/*
 * Sends one bank account's id, number, description and transfer account type, along with an int
 * default-account flag and an int RecordType, on top of BaseRequest.
 */
using drarolix.Models.Base;

namespace drarolix.Models.Request
{
    public class BankingAccountAppRequest : BaseRequest
    {
        public long PERS_BankingAccount_ID { get; set; }
        public string BankingAccount_Number { get; set; }
        public string BankingAccount_Description { get; set; }
        public string BankingAccount_TrfAccountType { get; set; }
        public int BankingAccount_DefaultAccount { get; set; }
        public int RecordType { get; set; }
    }
}
