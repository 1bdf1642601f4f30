namespace drarolix.Models.Base
{
    /// <summary>
    /// Declares CommitteeItem as an empty class with no members or behavior.
    /// </summary>
    public class CommitteeItem
    {
    }
}
