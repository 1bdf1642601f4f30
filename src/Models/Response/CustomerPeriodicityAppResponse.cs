/*
 * Reply describing one periodicity: the IResponse SessionTag plus its id, code, name, day count
 * and a float monthly factor, all held as flat properties.
 */
using drarolix.Models.Base;
using drarolix.Models.Interfases;

namespace drarolix.Models.Response
{
    public class CustomerPeriodicityAppResponse : IResponse
    {
        public BaseCallInfo SessionTag { get; set; }
        public int DEDU_Periodicity_Id { get; set; }
        public string Periodicity_Code { get; set; }
        public string Periodicity_Name { get; set; }
        public int Periodicity_Days { get; set; }
        public float Periodicity_MonthlyFactor { get; set; }

    }
}
