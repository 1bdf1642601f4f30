/*
 * Exchange rate reply whose ToString builds a header line priced in colones from the dollar rates
 * and, when present, the euro rates.
 */
using drarolix.Models.Base;
using drarolix.Models.Interfases;

namespace drarolix.Models.Response
{
    public class CurrencyExchangeResponse : IResponse
    {
        public decimal SellDollar { get; set; }
        public decimal BuyDollar { get; set; }
        public decimal EuroRate { get; set; }
        public decimal SellEuro { get; set; }
        public decimal BuyEuro { get; set; }
        public BaseCallInfo SessionTag { get; set; }

        public override string ToString()
        {
            string headerWording = string.Empty;

            // Only a positive BuyEuro turns on the euro section; zero or a negative value hides it
            // even when SellEuro is set. EuroRate is never printed.
            if (BuyEuro > 0) //Tiene Euros en su Tipo de Cambio.
            {
                // N2 follows the current culture, so BuyDollar 540.5 and SellDollar 547.25 print
                // as 540.50 and 547.25 with that culture's separators. This branch ends with a
                // trailing space; the dollar-only branch does not.
                headerWording = " | Tipo de Cambio | Dólares $ Compra: ¢"+ BuyDollar.ToString("N2") + " Venta: ¢" + SellDollar.ToString("N2") +
                                " | Euros € Compra: ¢" + BuyEuro.ToString("N2") + " Venta: ¢" + SellEuro.ToString("N2") + " ";
            }
            else //No tiene Euros en el Tipo de Cambio. (NOTA: Esta configuracion depende de cada Cooperativa.
            {

                headerWording = " | Tipo de Cambio | Dólares $ Compra: ¢"+ BuyDollar.ToString("N2") + " Venta: ¢" + SellDollar.ToString("N2");
            }

            return headerWording;
        }
    }
}
