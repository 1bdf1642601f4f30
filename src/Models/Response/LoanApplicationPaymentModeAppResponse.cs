/*
 * Returns only the SessionTag call info after a payment mode is chosen.
 */
using drarolix.Models.Base;
using drarolix.Models.Interfases;

namespace drarolix.Models.Response
{
    public class LoanApplicationPaymentModeAppResponse : IResponse
    {
        public BaseCallInfo SessionTag { get; set; }
    }
}
