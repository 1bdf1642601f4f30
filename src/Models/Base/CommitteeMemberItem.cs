namespace drarolix.Models.Base
{
    /// <summary>
    /// Declares CommitteeMemberItem as an empty class with no members or behavior.
    /// </summary>
    public class CommitteeMemberItem
    {
    }
}
