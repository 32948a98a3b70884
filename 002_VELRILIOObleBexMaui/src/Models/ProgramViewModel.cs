/*
 * One agenda row for display; its times stay strings, and ProgramId links the row to its parent
 * program's Id.
 */
namespace VELRILIO.ObleBex.App.Models
{
    public class ProgramViewModel
    {
        public string NamaProgram { get; set; }

        public string Lokasi { get; set; }

        public string MasaMula { get; set; }

        public string MasaAkhir { get; set; }

        public int ID { get; set; }

        public int ProgramId { get; set; }
    }
}
