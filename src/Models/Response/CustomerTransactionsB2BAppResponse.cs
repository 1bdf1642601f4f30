/*
 * Returns only the SessionTag call info for B2B transactions.
 */
using drarolix.Models.Base;
using drarolix.Models.Interfases;

namespace drarolix.Models.Response
{
    public class CustomerTransactionsB2BAppResponse : IResponse
    {
        public BaseCallInfo SessionTag { get; set; }
    }
}
