/*
 * Returns the session tag with a CustomerUpdateCampaignDefinition, a class that has no members of
 * its own.
 */
using drarolix.Models.Base;
using drarolix.Models.Interfases;

namespace drarolix.Models.Response
{
    public class CustomerUpdateCampaignAppResponse : IResponse
    {
        public BaseCallInfo SessionTag { get; set; }
        public CustomerUpdateCampaignDefinition CustomerUpdateCampaignData { get; set; }
    }
}
