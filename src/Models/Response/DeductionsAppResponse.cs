/*
 * Returns only the SessionTag call info for deductions.
 */
using drarolix.Models.Base;
using drarolix.Models.Interfases;

namespace drarolix.Models.Response
{
    public class DeductionsAppResponse : IResponse
    {
        public BaseCallInfo SessionTag { get; set; }
    }
}
