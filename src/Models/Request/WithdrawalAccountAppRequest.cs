using drarolix.Models.Base;

namespace drarolix.Models.Request
{
    public class WithdrawalAccountAppRequest : BaseRequest
    {
    }
}
