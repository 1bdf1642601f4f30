/*
 * Returns the dividend processes, one DividendGeneralInfo summary and the monthly
 * DividendDetailItem rows, alongside the SessionTag call info.
 */
using drarolix.Models.Base;
using drarolix.Models.Interfases;
using System.Collections.Generic;

namespace drarolix.Models.Response
{
    public class DividendsAppResponse : IResponse
    {
        public BaseCallInfo SessionTag { get; set; }
        public List<DividendProcessItem> Dividends { get; set; }
        public DividendGeneralInfo GeneralInfo { get; set; }
        public List<DividendDetailItem> DividendsDetail { get; set; }
    }
}
