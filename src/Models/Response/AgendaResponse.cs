/*
 * Reply with the IResponse SessionTag, a list of agendas, and an updatedCustomer flag that
 * defaults to false.
 */
using drarolix.Models.Base;
using drarolix.Models.Interfases;
using System.Collections.Generic;


namespace drarolix.Models.Response
{
    public class AgendaResponse : IResponse
    {
        public BaseCallInfo SessionTag { get; set; }
        public List<Agenda> VloListAgenda { get; set; }
        public bool updatedCustomer { get; set; }
    }
}
