/*
 * Answer of the customer savings call: the session tag plus the savings account items, null when
 * the JSON omits them.
 */
using drarolix.Models.Base;
using drarolix.Models.Interfases;
using System.Collections.Generic;

namespace drarolix.Models.Response
{
    public class SavingsAccountAppResponse : IResponse
    {
        public BaseCallInfo SessionTag { get; set; }
        public List<SavingsAccountItem> Savings { get; set; }
    }
}
