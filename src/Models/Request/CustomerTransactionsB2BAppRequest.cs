/*
 * Declares an empty B2B transactions request that adds nothing to BaseRequest.
 */
using drarolix.Models.Base;

namespace drarolix.Models.Request
{
    public class CustomerTransactionsB2BAppRequest : BaseRequest
    {
    }
}
