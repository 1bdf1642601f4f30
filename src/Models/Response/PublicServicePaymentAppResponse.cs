using drarolix.Models.Base;
using drarolix.Models.Interfases;
using System.Collections.Generic;

namespace drarolix.Models.Response
{
    public class PublicServicePaymentAppResponse : IResponse
    {
        public BaseCallInfo SessionTag { get; set; }
        public List<PendingVoucherItem> PendingVouchers { get; set; }
    }
}
