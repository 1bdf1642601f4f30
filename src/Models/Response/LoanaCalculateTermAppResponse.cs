/*
 * Reply with the IResponse SessionTag and two float term values, one per periodicity and one in
 * months.
 */
using drarolix.Models.Base;
using drarolix.Models.Interfases;

namespace drarolix.Models.Response
{
    public class LoanaCalculateTermAppResponse : IResponse
    {
        public BaseCallInfo SessionTag { get; set; }
        public float LoanTermPeriodicity { get; set; }
        public float MonthsTerm { get; set; }      
    }
}
