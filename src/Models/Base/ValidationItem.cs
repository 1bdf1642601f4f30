/*
 * Carries a single validation message string named Mensaje.
 */
namespace drarolix.Models.Base
{
    public class ValidationItem
    {
        public string Mensaje { get; set; }
    }
}
