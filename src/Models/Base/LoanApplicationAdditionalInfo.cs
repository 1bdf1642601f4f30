namespace drarolix.Models.Base
{
    public class LoanApplicationAdditionalInfo
    {
    }
}
