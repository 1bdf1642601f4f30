/*
 * Pairs an address type id with its display name.
 */
namespace drarolix.Models.Base
{
    public class AddressType
    {
        public int PERS_AddressType_Id { get; set; }
        public string AddressType_Name { get; set; }
    }
}
