namespace drarolix.Models.Base
{
    /// <summary>
    /// Declares CommitteeWithCustomerFeeAmount as an empty class with no members or behavior.
    /// </summary>
    public class CommitteeWithCustomerFeeAmount
    {
    }
}
