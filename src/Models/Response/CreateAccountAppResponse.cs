/*
 * Describes a savings account: the SessionTag plus the account's ids, number, name, dates, type
 * name, row version bytes and balance. SessionTag is written fully qualified because this file
 * imports no drarolix.Models.Base. Unset ids and dates read null rather than 0 or MinValue, while
 * Balance defaults to 0.
 */
using drarolix.Models.Interfases;
using System;

namespace drarolix.Models.Response
{
    public class CreateAccountAppResponse : IResponse
    {
        public drarolix.Models.Base.BaseCallInfo SessionTag { get; set; }
        public int? SAV_SavingsAccount_Id { get; set; }
        public int? SAV_SavingsAccountType_Id { get; set; }
        public int? CUST_Customer_Id { get; set; }
        public string SavingsAccount_Number { get; set; }
        public string SavingsAccount_Name { get; set; }
        public DateTime? SavingsAccount_OpenDate { get; set; }
        public DateTime? SavingsAccount_CloseDate { get; set; }
        public DateTime? SavingsAccount_ReviewDate { get; set; }
        public int? SYS_OriginStatus_Id { get; set; }
        public Byte[] RowVersionId { get; set; }
        public string SavingsAccountType_Name { get; set; }
        public decimal Balance { get; set; }
    }
}
