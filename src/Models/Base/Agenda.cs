/*
 * One agenda entry: its id, plus title, schedule, site, service type and professional as text, and
 * the count of available spaces.
 */
namespace drarolix.Models.Base
{
    public class Agenda
    {
        public int AGENDA_Agenda_Id { get; set; }
        public string title { get; set; }
        public string schedule { get; set; }
        public string Site { get; set; }
        public string ServiceType { get; set; }
        public string Professional { get; set; }
        public int Agenda_AvailableSpaces { get; set; }
    }
}
