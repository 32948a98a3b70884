/*
 * Plain data class for one agenda entry, extending BaseModel with agenda fields and lists of
 * attachments and penceramah.
 */
using System;
using System.Collections.Generic;

namespace VELRILIO.ObleBex.Models
{
    public class AgendaModel : BaseModel
    {
        public AgendaModel()
        {
            // Attachments starts empty so items can be added at once; Penceramah gets no such
            // start and stays null until set.
            this.Attachments = new List<AttachmentModel>();
        }
        public string NamaProgram { get; set; }
        public DateTime Tarikh { get; set; }
        public string MasaMula { get; set; }
        public string MasaAkhir { get; set; }
        /// <summary>
        /// Read-only join of the two times: "09:00" and "10:30" give "09:00 - 10:30"; a null part
        /// becomes empty text, so two nulls give " - ".
        /// </summary>
        public string MasaMulaAkhir { get => this.MasaMula + " - " + this.MasaAkhir; }
        public string Lokasi { get; set; }
        public string Alamat { get; set; }
        public string NamaPenceramah { get; set; }
        public int ProgramId { get; set; }
        public string FileName { get; set; }
        public string FileTitle { get; set; }
        public int RowId { get; set; }
        public int EventId { get; set; }
        public List<AttachmentModel> Attachments { get; set; }
        public List<PenceramahModel> Penceramah { get; set; }
        public int AgendaId { get; set; }
    }
}
