using System.Collections.Generic;

namespace drarolix.Views.Renderers
{
    /// <summary>
    /// Routes and texts shared by the payment pages.
    /// </summary>
    public static class Global_Static
    {
        public const string ServiceMultiplePaymentsPage = "ServiceMultiplePaymentsPage";

        public static readonly LanguageTexts TIDLANG = new LanguageTexts
        {
            { "PaymentSuccessful", "Pago Exitoso" },
            { "PaymentSuccessfulF", "El pago se procesó con éxito." }
        };
    }

    /// <summary>
    /// Texts by id; an id without a text gives the id itself.
    /// </summary>
    public class LanguageTexts : Dictionary<string, string>
    {
        public string Find(string id)
        {
            return TryGetValue(id, out var text) ? text : id;
        }
    }
}
