/*
 * Identifies a dividend process by id and name and carries seven int flags, one for each amount or
 * the calculation detail that the online service definition may show. The flags are ints rather
 * than bools, so nothing here limits them to 0 and 1.
 */
namespace drarolix.Models.Base
{
    public class DividendProcessItem
    {
        public int DIV_DividendProcess_Id { get; set; }
        public string DividendProcess_Name { get; set; }
        public int DividendOnlineServiceDefinition_ShowTaxAmount { get; set; }
        public int DividendOnlineServiceDefinition_ShowNetAmount { get; set; }
        public int DividendOnlineServiceDefinition_ShowPrepaidAmout { get; set; }
        public int DividendOnlineServiceDefinition_ShowCapitalizationAmount { get; set; }
        public int DividendOnlineServiceDefinition_ShowSavingsAmount { get; set; }
        public int DividendOnlineServiceDefinition_ShowOtherTransactionAmount { get; set; }
        public int DividendOnlineServiceDefinition_ShowCalculationDetail { get; set; }
    }
}
