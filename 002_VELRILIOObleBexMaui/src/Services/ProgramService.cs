/*
 * Fetches an event's programs and reshapes them into grouped, observable rows for a grouped list.
 * Each program becomes one ProgramGroup headed by its formatted date and name, and each of its
 * agenda items becomes a ProgramViewModel row in that group. The raw reply is also kept in
 * Programs for later lookups by other code.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

using VELRILIO.ObleBex.App.Models;
using VELRILIO.ObleBex.Models;
using VELRILIO.ObleBex.App.ViewModels;

namespace VELRILIO.ObleBex.App.Services
{
    public class ProgramService
    {
        public List<ProgramModel> Programs { get; set; }

        public async Task<ObservableCollection<ProgramGroup>> GetProgram(EventModel eventModel)
        {
            using var service = new RestService();

            var result = await service.Post<EventModel, List<ProgramModel>>(eventModel, "Program");

            if (result != null)
            {
                // Updated only on success; a failed call keeps the previous list.
                Programs = result;

                var programs = new ObservableCollection<ProgramGroup>();
                foreach (var item in result)
                {
                    var group = new ProgramGroup();
                    group.Tarikh = item.Tarikh.ToString(Constants.DateFormat);
                    group.Title = item.NamaProgram;

                    foreach (var agenda in item.Agenda)
                    {
                        var agendaItem = new ProgramViewModel();
                        agendaItem.MasaMula = agenda.MasaMula;
                        agendaItem.MasaAkhir = agenda.MasaAkhir;
                        agendaItem.Lokasi = agenda.Lokasi;
                        agendaItem.NamaProgram = agenda.NamaProgram;
                        agendaItem.ID = agenda.Id;
                        // Keeps the parent program's Id so a selected row can be traced to its
                        // ProgramModel in Programs.
                        agendaItem.ProgramId = item.Id;

                        group.Add(agendaItem);
                    }

                    programs.Add(group);
                }

                return programs;
            }

            // Null, not an empty collection, tells the caller the request failed.
            return null;
        }
    }
}
