/*
 * Reply with the SessionTag and a list of person benefits; it is not an IResponse.
 */
using drarolix.Models.Base;
using System.Collections.Generic;

namespace drarolix.Models.Response
{
    public class CustomerBenefitHistoryAppResponse
    {
        public BaseCallInfo SessionTag { get; set; }
        public List<PersonBenefit> PersonBenefits { get; set; }
    }
}
