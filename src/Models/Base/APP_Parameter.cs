/*
 * A named parameter: a keyword paired with its text value.
 */
namespace drarolix.Models.Base
{
    public class APP_Parameter
    {
        public string Parameter_KeyWord { get; set; }
        public string Parameter_Value { get; set; }
    }
}
