/*
 * Contract for a response that carries a settable BaseCallInfo session tag.
 */
namespace drarolix.Models.Interfases
{
    public interface IResponse
    {
        drarolix.Models.Base.BaseCallInfo SessionTag { get; set; }
       
    }
}
