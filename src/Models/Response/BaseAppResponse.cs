/*
 * Minimal IResponse implementation that carries nothing but the SessionTag.
 */
using drarolix.Models.Base;
using drarolix.Models.Interfases;

namespace drarolix.Models.Response
{
    public class BaseAppResponse : IResponse
    {
        public BaseCallInfo SessionTag { get; set; }
    }
}
