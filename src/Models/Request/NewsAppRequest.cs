/*
 * Adds a single int News_Id to BaseRequest for news calls.
 */
using drarolix.Models.Base;

namespace drarolix.Models.Request
{
    public class NewsAppRequest : BaseRequest
    {
        public int News_Id { get; set; }
    }
}
