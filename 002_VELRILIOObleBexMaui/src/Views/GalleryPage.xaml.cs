/*
 * Shows the images of the app-wide selected event in a list, and opens a tapped image in the
 * system browser. On each appearance the page reloads only when the selected event's id differs
 * from the last one loaded. Before binding, it builds missing image and thumbnail URLs from the
 * image id.
 */
using VELRILIO.ObleBex.Models;

namespace VELRILIO.ObleBex.App.Views;

public partial class GalleryPage : ContentPage
{
    /// <summary>
    /// Id of the event whose gallery is bound. It starts at 0, so an event with id 0 never triggers
    /// a reload.
    /// </summary>
    private int _currentEventId;

    public GalleryPage()
	{
        InitializeComponent();
        Appearing += GalleryPage_Appearing;
    }

    private void GalleryPage_Appearing(object sender, EventArgs e)
    {
        if (App.SelectedEvent != null && App.SelectedEvent.Id != _currentEventId)
        {
            // Drops the previous event's images before the new list is bound.
            this.listGallery.ItemsSource = null;
            LoadGallery();
        }
    }

    public void LoadGallery()
    {
        ShowProgress(true);

        if (App.Model != null && App.SelectedEvent != null)
        {
            var data = App.Model.Gallery.Where(p => p.EventID == App.SelectedEvent.Id);
            foreach (var d in data)
            {
                if (string.IsNullOrEmpty(d.ImageUrl))
                {
                    d.ImageUrl = @"https://events.example/EventApi/VNext/v3/api/ImageGallery/" + d.ImageId;
                    d.ThumbnailUrl = @"https://events.example/EventApi/VNext/v3/api/Thumbnail/" + d.ImageId;
                }
            }
            this.listGallery.ItemsSource = data.ToList();

             _currentEventId = App.SelectedEvent.Id;
        }

        ShowProgress(false);
    }

    protected override bool OnBackButtonPressed()
    {
        // Returning true consumes the back press, so the page stays.
        return true; 
    }

    private void ShowProgress(bool show)
    {
        indicator.IsRunning = show;
        indicator.IsVisible = show;
        indicator.IsEnabled = show;
    }

    private async void listGallery_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        if (e.CurrentSelection != null && e.CurrentSelection.Count > 0)
        {
            var data = e.CurrentSelection[0] as GalleryModel;
            if (data == null || string.IsNullOrEmpty(data.ImageUrl))
                return;
            await Browser.OpenAsync(new Uri(data.ImageUrl), BrowserLaunchMode.SystemPreferred);
        }
    }
}
