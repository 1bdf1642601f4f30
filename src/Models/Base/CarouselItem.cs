/*
 * Describes one carousel entry by id, position, order, names, a type string and a source URL,
 * along with Xamarin.Forms colors for its background and for start and end.
 */
using Xamarin.Forms;

namespace drarolix.Models.Base
{
    public class CarouselItem
    {
        public int ID { get; set; }
        public int Position { get; set; }
        public int Order { get; set; }
        public string Name { get; set; }
        public string Title { get; set; }
        public string Type { get; set; }
        public string URLSource { get; set; }
        public Color BackgroundColor { get; set; }
        public Color StartColor { get; set; }
        public Color EndColor { get; set; }
    }
}
