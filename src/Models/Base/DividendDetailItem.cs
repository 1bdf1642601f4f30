/*
 * Holds one month's dividend amount, keyed by separate year and month integers.
 */
namespace drarolix.Models.Base
{
    public class DividendDetailItem
    {
        public int MonthlyDistribution_Year { get; set; }
        public int MonthlyDistribution_Month { get; set; }
        public decimal MonthlyDistribution_DividendsAmount { get; set; }
    }
}
