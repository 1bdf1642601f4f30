/*
 * Declares no properties or methods, so an instance carries no data.
 */
namespace drarolix.Models.Base
{
    public class AgendaTemplate
    {
    }
}
