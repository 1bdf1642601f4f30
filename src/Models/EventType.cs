/*
 * Plain settable description of an event category: its name, image, selection flag and two colour
 * strings.
 */
namespace drarolix.Models
{
    public class EventType
    {
        public string name { get; set; }

        public string image { get; set; }
        public bool selected { get; set; }
        public string backgroundColor { get; set; }
        public string textColor { get; set; }
    }
}
