/*
 * Four address operations; GetParams is first, so it is the default value.
 */
namespace drarolix.Models.Base
{
    public enum AddressAction
    {
        GetParams,
        GetAddress,
        InsertAddress,
        UpdateAddress
    }
}
