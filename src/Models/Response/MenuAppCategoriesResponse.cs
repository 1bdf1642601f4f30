/*
 * Returns one root MenuCategoryItem whose MenuItems nest the rest of the menu.
 */
using drarolix.Models.Base;
using drarolix.Models.Interfases;

namespace drarolix.Models.Response
{
    public class MenuAppCategoriesResponse : IResponse
    {
        public BaseCallInfo SessionTag { get; set; }
        public MenuCategoryItem Category { get; set; }
    }
}
