/*
 * Sends a CUST_Beneficiary record together with the BeneficiaryAction to apply to it.
 */
using drarolix.Models.Base;
using Fenvaza.ERP.Services.APP.Models.App.Enums;

namespace drarolix.Models.Request
{
    public class CustomerBeneficiaryAppRequest : BaseRequest
    {
        public BeneficiaryAction Action { get; set; }
        public CUST_Beneficiary Data { get; set; }
    }
}
