/*
 * Holds thirteen decimal totals of a dividend summary, from Excedente through LiquidacionIR. None
 * of them is computed in this class; each keeps whatever value it receives. DividendsAppResponse
 * returns one of these as GeneralInfo.
 */
namespace drarolix.Models.Base
{
    public class DividendGeneralInfo
    {
        public decimal Excedente { get; set; }
        public decimal Liquidaciones { get; set; }
        public decimal MovGravados { get; set; }
        public decimal MovExentos { get; set; }
        public decimal Disponible { get; set; }
        public decimal MenosIR { get; set; }
        public decimal ExcedenteNeto { get; set; }
        public decimal Adelantos { get; set; }
        public decimal Capitalizacion { get; set; }
        public decimal Ahorros { get; set; }
        public decimal OtrosMovs { get; set; }
        public decimal LiquidacionCHK { get; set; }
        public decimal LiquidacionIR { get; set; }
    }
}
