/*
 * Single-beneficiary reply: the SessionTag, one CUST_Beneficiary, the beneficiary types and the
 * relationship values as LOVData. It declares no IResponse interface.
 */
using drarolix.Models.Base;
using System.Collections.Generic;

namespace drarolix.Models.Response
{
    public class BeneficiaryInformationResponse
    {
        public BaseCallInfo SessionTag { get; set; }

        public CUST_Beneficiary Data { get; set; }

        public List<CUST_BeneficiaryType> DataBeneficiaryType { get; set; }

        public List<LOVData> DataBeneficiaryRelationship { get; set; }
    }
}
