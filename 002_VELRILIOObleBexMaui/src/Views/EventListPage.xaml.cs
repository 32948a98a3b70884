/*
 * Code-behind for an event list page: tapping an event stores it as the app-wide selection,
 * reloads the shell profile, routes to Program and drops this page. Pull-to-refresh and the
 * toolbar refresh both reload events through the shared view model with the true flag.
 */
using VELRILIO.ObleBex.App.Models;
using System;
using VELRILIO.ObleBex.Models;
using Plugin.Fingerprint;
using Plugin.Fingerprint.Abstractions;
using VELRILIO.ObleBex.App.Helpers;

namespace VELRILIO.ObleBex.App.Views;

public partial class EventListPage : ContentPage
{
    private EventViewModel ViewModel { get; set; }
    
    public EventListPage()
    {
        InitializeComponent();
        ListEvent.ItemTapped += ListEvent_ItemTapped;
        ViewModel = new EventViewModel();
        BindingContext = ViewModel;
    }
    private async void ListEvent_ItemTapped(object sender, ItemTappedEventArgs e)
    {
        if (e.Item != null)
        {
            // The selection is stored before the shell profile load and navigation.
            App.SelectedEvent = e.Item as EventModel;
            if (Application.Current.MainPage is AppShell shell)
            {
                shell.LoadProfile();
            };
            await Shell.Current.GoToAsync("//Program");
            // Removing the page after navigation takes it off the navigation stack.
            Navigation.RemovePage(this);
        }
    }

    private async void ListEvent_Refreshing(object sender, EventArgs e)
    {
        ListEvent.IsRefreshing = true;
        await ViewModel.LoadEvents(true);
        ListEvent.IsRefreshing = false;
    }

    private void TapGestureRecognizer_Tapped(object sender, TappedEventArgs e)
    {
        // List selection and the app-wide selected event are cleared together.
        if (ListEvent.SelectedItem != null)
        {
            ListEvent.SelectedItem = null;
            App.SelectedEvent = null;
        }
    }
    /// <summary>
    /// One flag drives all three properties, so the indicator is either fully shown or fully
    /// hidden.
    /// </summary>
    private void ShowProgress(bool show)
    {
        indicator.IsRunning = show;
        indicator.IsVisible = show;
        indicator.IsEnabled = show;
    }
    private async void tbiRefresh_Clicked(object sender, EventArgs e)
    {
        ShowProgress(true);
        await ViewModel.LoadEvents(true);
        ShowProgress(false);
    }
}
