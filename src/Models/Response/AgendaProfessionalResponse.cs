/*
 * Reply pairing the IResponse SessionTag with the list of agenda professionals; the list starts
 * out null.
 */
using drarolix.Models.Base;
using drarolix.Models.Interfases;
using System.Collections.Generic;


namespace drarolix.Models.Response
{
    public class AgendaProfessionalResponse : IResponse
    {
        public BaseCallInfo SessionTag { get; set; }
        public List<AgendaProfessional> VloListProfessional { get; set; }
    }
}
