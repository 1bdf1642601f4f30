/*
 * A list value with a second id; ToString returns ListValues_Name, so controls that call it
 * display the name.
 */
namespace drarolix.Models.Base
{
    public class ListItem
    {
        public int DATA_ListValues_Id { get; set; }
        public int DATA_Correct_Id { get; set; }
        public string ListValues_Name { get; set; }

        public override string ToString() => ListValues_Name;
    }
}
