/*
 * Describes a menu node with a title, a page name and ERP_MenuItem settings. MenuItems holds child
 * nodes of the same type, so categories nest to any depth; MenuAppCategoriesResponse returns the
 * root node.
 */
using System.Collections.Generic;

namespace drarolix.Models.Base
{
    public class MenuCategoryItem
    {
        public string Title { get; set; }
        public string PageName { get; set; }
        public int ERP_MenuItem_IsNewIndicator { get; set; }
        public string ERP_MenuItem_CustomIcon { get; set; }
        public int ERP_MenuItem_Order { get; set; }
        public int ERP_MenuItem_Status { get; set; }
        public int ERP_MenuItem_TokenRequired { get; set; }
        public string ERP_MenuItem_Url { get; set; }
        public string ERP_MenuItem_Obs { get; set; }
        public bool IsDisabledBySchedule { get; set; }
        /// <summary>
        /// May be null; nothing in this class creates the list.
        /// </summary>
        public List<MenuCategoryItem> MenuItems { get; set; }
    }
}
