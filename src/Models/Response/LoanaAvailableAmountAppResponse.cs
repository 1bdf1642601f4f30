/*
 * Returns only the SessionTag call info for available loan amounts.
 */
using drarolix.Models.Base;
using drarolix.Models.Interfases;

namespace drarolix.Models.Response
{
    public class LoanaAvailableAmountAppResponse : IResponse
    {
        public BaseCallInfo SessionTag { get; set; }
    }
}
