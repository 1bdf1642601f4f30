/*
 * Answer of the voting call, holding only its session tag.
 */
using drarolix.Models.Base;
using drarolix.Models.Interfases;

namespace drarolix.Models.Response
{
    public class VotingAppResponse : IResponse
    {
        public BaseCallInfo SessionTag { get; set; }
    }
}
