/*
 * Plain data class for one attached file: its id, name and title, plus the agenda and program ids.
 */
namespace VELRILIO.ObleBex.Models
{
    public class AttachmentModel
    {
        public int AgendaId { get; set; }
        public int AttachmentId { get; set; }
        public string FileName { get; set; }
        public int ProgramId { get; set; }
        public string FileTitle { get; set; }
    }
}
