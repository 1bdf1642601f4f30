/*
 * Adds a cancellation reason name to BaseRequest for agenda customer calls.
 */
using drarolix.Models.Base;

namespace drarolix.Models.Request
{
    public class AgendaCustomerRequest : BaseRequest
    {
        public string CancellationReason_Name { get; set; }
    }
}
