/*
 * Holds one date's rows for a grouped, collapsible list: the group is itself the list of rows, and
 * it adds header text and an icon that follows Expanded.
 */
using System.Collections.Generic;
using VELRILIO.ObleBex.App.Models;

namespace VELRILIO.ObleBex.App.ViewModels
{
    public class ProgramGroup : List<ProgramViewModel>
    {
        public string Tarikh { get; set; }

        public string Title { get; set; }

        public bool Expanded { get; set; }

        public int ProgramCount { get; set; }

        public string StateIcon
        {
            get { return Expanded ? "group_expanded.png" : "group_collapsed.png"; }
        }

        public string TitleWithItemCount
        {
            // ProgramCount is stored separately by whoever fills the group, not taken from Count.
            get { return $"{Tarikh} ({ProgramCount})"; }
        }
    }
}
