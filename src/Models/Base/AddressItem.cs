/*
 * An address record: its own id, an address type id, a country id, three levels of political
 * division ids, and the address as free text.
 */
namespace drarolix.Models.Base
{
    public class AddressItem
    {
        public int PERS_EntityAddress_Id { get; set; }
        public int PERS_AddressType_Id { get; set; }
        public int SYS_Country_Id { get; set; }
        public int SYS_PoliticalDivisionL1_Id { get; set; }
        public int SYS_PoliticalDivisionL2_Id { get; set; }
        public int SYS_PoliticalDivisionL3_Id { get; set; }
        public string EntityAddress_DetailedAddress { get; set; }
    }
}
