namespace drarolix.Models.Base
{
    /// <summary>
    /// Two committee operations; GetCustomerCommittee is zero and so the default value.
    /// </summary>
    public enum CommitteeAction
    {
        GetCustomerCommittee,
        GetCommitteeDetail
    }
}
