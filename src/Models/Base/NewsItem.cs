/*
 * Holds a news entry with its id, title, order, an int carousel flag and a From–To display window.
 * The dates are non-nullable, so an unset date is DateTime.MinValue.
 */
using System;

namespace drarolix.Models.Base
{
    public class NewsItem
    {
        public int APP_ERPApplicationNews_Id { get; set; }
        public string ERPApplicationNews_Title { get; set; }
        public int ERPClientApplicationNews_Order { get; set; }
        public int ERPClientApplicationNews_ShowInCarrousel { get; set; }
        public DateTime ERPClientApplicationNews_From { get; set; }
        public DateTime ERPClientApplicationNews_To { get; set; }
    }
}
