/*
 * Holds a second-level division, linked to its parent through SYS_PoliticalDivisionL1_Id.
 */
namespace drarolix.Models.Base
{
    public class PoliticalDivisionL2
    {
        public int SYS_PoliticalDivisionL2_Id { get; set; }
        public int SYS_PoliticalDivisionL1_Id { get; set; }
        public string PoliticalDivisionL2_Name { get; set; }
    }
}
