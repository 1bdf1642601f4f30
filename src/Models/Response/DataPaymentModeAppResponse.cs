/*
 * Returns the session tag with the available payment modes as a list of PaymentModeItem.
 */
using drarolix.Models.Base;
using drarolix.Models.Interfases;
using System.Collections.Generic;

namespace drarolix.Models.Response
{
    public class DataPaymentModeAppResponse : IResponse
    {
        public BaseCallInfo SessionTag { get; set; }
        public List<PaymentModeItem> PaymentModes { get; set; }
    }
}
