/*
 * Holds a third-level division, linked to its parent through SYS_PoliticalDivisionL2_Id.
 */
namespace drarolix.Models.Base
{
    public class PoliticalDivisionL3
    {
        public int SYS_PoliticalDivisionL3_Id { get; set; }
        public int SYS_PoliticalDivisionL2_Id { get; set; }
        public string PoliticalDivisionL3_Name { get; set; }
    }
}
