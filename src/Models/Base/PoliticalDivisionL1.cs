/*
 * Holds a first-level division of a country, linked to it by SYS_Country_Id.
 */
namespace drarolix.Models.Base
{
    public class PoliticalDivisionL1
    {
        public int SYS_PoliticalDivisionL1_Id { get; set; }
        public int SYS_Country_Id { get; set; }
        public string PoliticalDivisionL1_Name { get; set; }
    }
}
