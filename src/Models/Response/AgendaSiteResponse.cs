/*
 * Reply holding the IResponse SessionTag and the list of agenda sites, null until assigned.
 */
using drarolix.Models.Base;
using drarolix.Models.Interfases;
using System.Collections.Generic;

namespace drarolix.Models.Response
{
   public class AgendaSiteResponse : IResponse
    {
        public BaseCallInfo SessionTag { get; set; }
        public List<AgendaSite> VloListSite { get; set; }
    }
}
