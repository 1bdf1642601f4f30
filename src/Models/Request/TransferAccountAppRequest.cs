using drarolix.Models.Base;

namespace drarolix.Models.Request
{
    /// <summary>
    /// Describes a transfer of Amount from one savings account id to another, with a separate
    /// InterestAmount and detail text.
    /// </summary>
    public class TransferAccountAppRequest : BaseRequest
    {
        public int FromSavingsAccount_Id { get; set; }
        public int ToSavingsAccount_Id { get; set; }
        public decimal Amount { get; set; }
        public decimal InterestAmount { get; set; }
        public string Detail { get; set; }
    }
}
