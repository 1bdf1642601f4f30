/*
 * Pairs a list value id with the name of that list value.
 */
namespace drarolix.Models.Base
{
    public class LOVData
    {
        public int DATA_ListValues_Id { get; set; }
        public string ListValues_Name { get; set; }
    }
}
