/*
 * Asks for a menu by its category name.
 */
using drarolix.Models.Base;

namespace drarolix.Models.Request
{
    public class MenuAppRequest : BaseRequest
    {
        public string Category { get; set; }
    }
}
