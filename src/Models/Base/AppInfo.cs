/*
 * A nullable integer setting and the list of keyword and value parameters.
 */
using System.Collections.Generic;

namespace drarolix.Models.Base
{
    public class AppInfo
    {
        public int? ServerApplicationInfo_UseGenericApp { get; set; }
        public List<APP_Parameter> AppParams { get; set; }
    }
}
