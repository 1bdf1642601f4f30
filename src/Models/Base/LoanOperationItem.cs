/*
 * Identifies a loan operation only by its string app id.
 */
namespace drarolix.Models.Base
{
    public class LoanOperationItem
    {
        public string LoanOperation_AppId { get; set; }
    }
}
