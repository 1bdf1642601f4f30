/*
 * Reply holding the IResponse SessionTag and a list of banking accounts, null until assigned.
 */
using drarolix.Models.Base;
using drarolix.Models.Interfases;
using System.Collections.Generic;

namespace drarolix.Models.Response
{
    public class BankingAccountAppResponse : IResponse
    {
        public BaseCallInfo SessionTag { get; set; }
        public List<BankingAccountItem> BankingAccountList { get; set; }
    }
}
