/*
 * A list of bank accounts with the selection process type they serve.
 */
using System.Collections.Generic;

namespace drarolix.Models.Base
{
    public class BankingAccountSelectionBase
    {
        public List<BankingAccountItem> Items { get; set; }
        public BankingAccountModalSelectionType ProcessType { get; set; }
    }
}
