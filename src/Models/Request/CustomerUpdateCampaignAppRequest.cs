/*
 * Identifies a customer by id, with an optional nullable campaign definition id.
 */
using drarolix.Models.Base;

namespace drarolix.Models.Request
{
    public class CustomerUpdateCampaignAppRequest : BaseRequest
    {
        public int Cust_Customer_Id { get; set; }
        public int? DRAROLIX_CustomerUpdateCampaignDefinition_Id { get; set; }
    }
}
