namespace drarolix.Models.Base
{
    /// <summary>
    /// Three fee operations; GetStatus is first and therefore the default value.
    /// </summary>
    public enum FeeManagementAction
    {
        GetStatus,
        GetFeesByStatus,
        GetCustomerStatement
    }
}
