/*
 * Plain data class extending BaseModel with NamaProgram, Tarikh, Lokasi, MasaMula and MasaAkhir,
 * plus an Agenda list left null until set.
 */
using System;
using System.Collections.Generic;

namespace VELRILIO.ObleBex.Models
{
    public class ProgramModel : BaseModel
    {
       
        public string NamaProgram { get; set; }
        public DateTime Tarikh { get; set; }
        public string Lokasi { get; set; }
        public string MasaMula { get; set; }
        public string MasaAkhir { get; set; }
        public List<AgendaModel> Agenda { get; set; }
    }
}
