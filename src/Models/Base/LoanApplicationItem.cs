namespace drarolix.Models.Base
{
    public class LoanApplicationItem
    {
    }
}
