/*
 * Reply holding the IResponse SessionTag and a list of agenda service types, null until assigned.
 */
using drarolix.Models.Base;
using drarolix.Models.Interfases;
using System.Collections.Generic;


namespace drarolix.Models.Response
{
    public class AgendaServiceTypeResponse : IResponse
    {
        public BaseCallInfo SessionTag { get; set; }
        public List<AgendaServiceType> VloListServiceType { get; set; }
    }
}
