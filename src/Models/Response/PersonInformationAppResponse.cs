using drarolix.Models.Base;
using drarolix.Models.Interfases;

namespace drarolix.Models.Response
{
    public class PersonInformationAppResponse : IResponse
    {
        public BaseCallInfo SessionTag { get; set; }
    }
}
