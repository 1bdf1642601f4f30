/*
 * Describes one home entry: its display name, option key, icon and icon font family, an ICommand
 * to run, and the same ERP_MenuItem settings that MenuCategoryItem carries. IsDisabledBySchedule
 * is a plain bool that callers set; nothing in this class computes it.
 */
using System.Windows.Input;

namespace drarolix.Models.Base
{
    public class HomeItem
    {
        public string Name { get; set; }
        public string Option { get; set; }
        public string Icon { get; set; }
        public string FontFamilyIcon { get; set; }
        public ICommand Action { get; set; }
        public int ERP_MenuItem_IsNewIndicator { get; set; }
        public string ERP_MenuItem_CustomIcon { get; set; }
        public int ERP_MenuItem_Order { get; set; }
        public int ERP_MenuItem_Status { get; set; }
        public int ERP_MenuItem_TokenRequired { get; set; }
        public string ERP_MenuItem_Url { get; set; }
        public string ERP_MenuItem_Obs { get; set; }
        public bool IsDisabledBySchedule { get; set; }
    }
}
