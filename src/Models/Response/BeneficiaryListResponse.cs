/*
 * List reply: the SessionTag, the beneficiaries and the beneficiary types. Like the
 * single-beneficiary reply, it declares no IResponse.
 */
using drarolix.Models.Base;
using System.Collections.Generic;

namespace drarolix.Models.Response
{
    public class BeneficiaryListResponse
    {
        public BaseCallInfo SessionTag { get; set; }

        public List<CUST_Beneficiary> Data { get; set; }

        public List<CUST_BeneficiaryType> DataBeneficiaryType { get; set; }
    }
}
