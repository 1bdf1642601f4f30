/*
 * Pairs a cancellation reason id with its name as text.
 */
namespace drarolix.Models.Base
{
    public class AgendaCancellationResponse
    {
        public int AGENDA_CancellationReason_Id { get; set; }
        public string CancellationReason_Name { get; set; }
    }
}
