/*
 * Beneficiary reply holding the IResponse SessionTag, one beneficiary in Info, a beneficiary list
 * in Data, and lookup lists of beneficiary and relationship types.
 */
using drarolix.Models.Base;
using drarolix.Models.Interfases;
using System.Collections.Generic;

namespace drarolix.Models.Response
{
    public class CustomerBeneficiaryAppResponse : IResponse
    {
        public BaseCallInfo SessionTag { get; set; }
        public CUST_Beneficiary Info { get; set; }
        public List<CUST_Beneficiary> Data { get; set; }
        public List<CUST_BeneficiaryType> BeneficiaryTypes { get; set; }
        public List<LOVData> RelationshipTypes { get; set; }
    }
}
