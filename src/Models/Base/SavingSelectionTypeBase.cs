/*
 * Holds savings accounts offered for selection, together with the SavingModalSelectionType they
 * are selected for.
 */
using System.Collections.Generic;

namespace drarolix.Models.Base
{
    public class SavingSelectionTypeBase
    {
        public List<SavingsAccountItem> Items { get; set; }
        public SavingModalSelectionType ProcessType { get; set; }
    }
}
