namespace drarolix.Models.Base
{
    public class LoanOperationItem
    {
    }
}
