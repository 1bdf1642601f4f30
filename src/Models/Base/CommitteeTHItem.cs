namespace drarolix.Models.Base
{
    /// <summary>
    /// Declares CommitteeTHItem as an empty class with no members or behavior.
    /// </summary>
    public class CommitteeTHItem
    {
    }
}
