namespace drarolix.Models.Base
{
    /// <summary>
    /// Two sale operations; GetInvoices is zero and so the default value.
    /// </summary>
    public enum SaleAction
    {
        GetInvoices,
        GetInvoiceDetail
    }
}
