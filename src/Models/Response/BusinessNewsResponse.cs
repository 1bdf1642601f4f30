/*
 * Reply holding the IResponse SessionTag and a list of business news items, null until assigned.
 */
using drarolix.Models.Base;
using drarolix.Models.Interfases;
using System.Collections.Generic;

namespace drarolix.Models.Response
{
    public class BusinessNewsResponse : IResponse
    {
        public BaseCallInfo SessionTag { get; set; }
        public List<BusinessNews> DataBusinessNews { get; set; }
    }
}
