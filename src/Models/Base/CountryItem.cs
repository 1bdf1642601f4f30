/*
 * Holds a country's numeric id, its code and its name.
 */
namespace drarolix.Models.Base
{
    public class CountryItem
    {
        public int SYS_Country_Id { get; set; }
        public string Country_Code { get; set; }
        public string Country_Name { get; set; }
    }
}
