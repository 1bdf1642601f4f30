/*
 * Reply carrying the IResponse SessionTag and a list of agenda cancellation reasons, which is null
 * unless assigned.
 */
using drarolix.Models.Base;
using drarolix.Models.Interfases;
using System.Collections.Generic;

namespace drarolix.Models.Response
{
    public class AgendaCancellationReasonResponse : IResponse
    {
        public BaseCallInfo SessionTag { get; set; }
        public List<AgendaCancellationResponse> VloListCancellationReason { get; set; }
    }
}
