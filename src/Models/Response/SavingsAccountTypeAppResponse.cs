/*
 * Answer of the savings account type list call: the session tag plus the account type items, null
 * when the JSON omits them.
 */
using drarolix.Models.Base;
using drarolix.Models.Interfases;
using System.Collections.Generic;

namespace drarolix.Models.Response
{
    public class SavingsAccountTypeAppResponse : IResponse
    {
        public BaseCallInfo SessionTag { get; set; }
        public List<SavingAccountTypeItem> ItemList { get; set; }
    }
}
