/*
 * Reply holding the IResponse SessionTag and a list of agenda templates, which starts out null.
 */
using drarolix.Models.Base;
using drarolix.Models.Interfases;
using System.Collections.Generic;

namespace drarolix.Models.Response
{
    public class AgendaTemplateResponse : IResponse
    {
        public BaseCallInfo SessionTag { get; set; }
        public List<AgendaTemplate> VloListAgendaTemplate { get; set; }
    }
}
