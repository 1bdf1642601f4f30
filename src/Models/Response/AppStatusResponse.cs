/*
 * Reply with the IResponse SessionTag, an online flag, and a DateTime that defaults to
 * DateTime.MinValue.
 */
using drarolix.Models.Base;
using drarolix.Models.Interfases;
using System;

namespace drarolix.Models.Response
{
    public class AppStatusResponse : IResponse
    {
        public BaseCallInfo SessionTag { get; set; }
        public bool IsOnline { get; set; }
        public DateTime OnlineDate { get; set; }

    }
}
