/*
 * Declares an empty class that CustomerUpdateCampaignAppResponse returns as campaign data.
 */
namespace drarolix.Models.Base
{
    public class CustomerUpdateCampaignDefinition
    {
    }
}
