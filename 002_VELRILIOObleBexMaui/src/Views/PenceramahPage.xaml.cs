/*
 * Lists the speakers of the selected event and opens a detail page for a tapped speaker. Each time
 * the page appears, LoadSpeaker filters App.Model speakers by App.SelectedEvent, fills in missing
 * image URLs, and binds the result to the list.
 */
using VELRILIO.ObleBex.Models;

namespace VELRILIO.ObleBex.App.Views;

public partial class PenceramahPage : ContentPage
{
    public PenceramahPage()
    {
        InitializeComponent();
        // Loading on every appearance means returning from the detail page reloads the list.
        Appearing += PenceramahPage_Appearing;
    }

    private void PenceramahPage_Appearing(object? sender, EventArgs e)
    {
        LoadSpeaker();
    }

    private async void allSpeaker_ItemTapped(object sender, ItemTappedEventArgs e)
    {
        var selectedSpeaker = (PenceramahModel)e.Item;

        PenceramahDetailPage penceramahDetailPage = new PenceramahDetailPage();
        // The detail page gets the model and the chosen speaker before its LoadSpeaker call and
        // before navigation.
        penceramahDetailPage.Model = App.Model;
        penceramahDetailPage.SelectedSpeaker = selectedSpeaker;
        penceramahDetailPage.LoadSpeaker();
        await Navigation.PushAsync(penceramahDetailPage);
    }

    public void LoadSpeaker()
    {
        ShowProgress(true);
        // Cleared first so the list stays empty when there is no model or selected event.
        allSpeaker.ItemsSource = null;

        if (App.Model != null && App.SelectedEvent != null)
        {
            // Where is deferred, so the loop below and the list binding each enumerate it again.
            var speakers = App.Model.Penceramah.Where(p => p.EventID == App.SelectedEvent.Id);

            // Calculate ImageUrl if it's not already set
            foreach (var speaker in speakers)
            {
                if (string.IsNullOrEmpty(speaker.ImageUrl))
                {
                    speaker.ImageUrl = "https://eventapi.example/EventApi/VNext/v3/api/Penceramah/" + speaker.ImageId.ToString();
                }
            }

            // Now set the ItemsSource with the updated speakers
            allSpeaker.ItemsSource = speakers;
        }
        ShowProgress(false);
    }

    private void ShowProgress(bool show)
    {
        indicator.IsRunning = show;
        indicator.IsVisible = show;
        indicator.IsEnabled = show;
    }
}
