/*
 * Shows the schedule of the event in App.SelectedEvent as a grouped list whose groups can be
 * collapsed to their headers. When the page appears, it reloads through ProgramService only if the
 * selected event differs from the one last loaded. Loaded groups are kept in _allGroups, and
 * UpdateList rebuilds _expandedGroups from them as the list's source, so each expand or collapse
 * rebuilds the whole list. Tapping an item finds its agenda entry in Programs and opens it in
 * AgendaDetailPage.
 */
using VELRILIO.ObleBex.App.Helpers;
using VELRILIO.ObleBex.App.Models;
using VELRILIO.ObleBex.App.Services;
using VELRILIO.ObleBex.App.ViewModels;
using VELRILIO.ObleBex.Models;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace VELRILIO.ObleBex.App.Views;

public partial class ProgramListPage : ContentPage, INotifyPropertyChanged
{
    public List<ProgramModel> Programs { get; set; }
    /// <summary>
    /// Full groups with all their items and each group's Expanded flag; the displayed list is
    /// always derived from these.
    /// </summary>
    private ObservableCollection<ProgramGroup> _allGroups;
    /// <summary>
    /// Display copies in the same order as _allGroups, holding items only for expanded groups.
    /// </summary>
    private ObservableCollection<ProgramGroup> _expandedGroups;
    /// <summary>
    /// Id of the event whose program is loaded; set to 0 after an empty load, so the next
    /// appearance tries again.
    /// </summary>
    private int _currentEventId;

    public ProgramListPage()
    {
        InitializeComponent();

        this.Appearing += ProgramListPage_Appearing;
    }

    protected override bool OnBackButtonPressed()
    {
        // Disable back button
        return true;
    }

    private void ProgramListPage_Appearing(object sender, EventArgs e)
    {
        // Skipping the reload for the same event keeps the groups the user has already expanded.
        if (App.SelectedEvent != null && App.SelectedEvent.Id != _currentEventId)
        {
            LoadPrograms();
        }
    }

    private async void OnItemTapped(object sender, ItemTappedEventArgs e)
    {
        var agenda = (ProgramViewModel)e.Item;
        // The tapped row is a view model, so the model entry is found by ProgramId in Programs and
        // then by ID in that program's Agenda.
        var program = Programs.FirstOrDefault(p => p.Id == agenda.ProgramId);
        if (program != null)
        {
            var ag = program.Agenda.FirstOrDefault(q => q.Id == agenda.ID);

            var detailPage = new AgendaDetailPage
            {
                SelectedAgenda = ag
            };
            detailPage.LoadAgenda();

            await Navigation.PushAsync(detailPage);
        }
    }

    private void HeaderTapped(object sender, EventArgs args)
    { 
        // This works because UpdateList keeps group order, so an index in _expandedGroups points
        // to the same group in _allGroups.
        int index = _expandedGroups.IndexOf((ProgramGroup)((Button)sender).CommandParameter);
        _allGroups[index].Expanded = !_allGroups[index].Expanded;
        UpdateList();
    }

    public async void LoadPrograms()
    {
        ShowProgress(true);
        if (App.SelectedEvent is not null)
        {

            ProgramService pService = new ProgramService();

            var groups = await pService.GetProgram(App.SelectedEvent);

            if (groups is not null && groups.Count > 0)
            {
                Programs = pService.Programs;
                _allGroups = groups;
                // Expand the first item only
                if (_allGroups.Count > 0)
                {
                    _allGroups[0].Expanded = true;
                }
                _currentEventId = App.SelectedEvent.Id;
            }
            else
            {
                Programs = new List<ProgramModel>();
                // A null result becomes an empty collection so UpdateList can still loop over it
                // and clear the list.
                _allGroups = groups ?? new ObservableCollection<ProgramGroup>();
                _currentEventId = 0;
            }
            
            UpdateList();
        }
        ShowProgress(false);

    }

    private void UpdateList()
    {
        _expandedGroups = new ObservableCollection<ProgramGroup>();

        // Each copy keeps the full item count in ProgramCount, even when it is collapsed and holds
        // no items.
        foreach (ProgramGroup group in _allGroups)
        {
            // Copy the header without the items
            ProgramGroup newGroup = new ProgramGroup
            {
                Tarikh = group.Tarikh,
                ProgramCount = group.Count
            };

            // If expanded, also copy all the items
            // Copy only if expanded
            if (group.Expanded)
            {
                foreach (ProgramViewModel item in group)
                {
                    newGroup.Add(item);
                }

                newGroup.Expanded = true;
            }

            // In either case, the header is added
            _expandedGroups.Add(newGroup);
        }

        allProgram.ItemsSource = _expandedGroups;
    }
    private void ShowProgress(bool show)
    {
        indicator.IsRunning = show;
        indicator.IsVisible = show;
        indicator.IsEnabled = show;
    }

}
