/*
 * Lists the participants of App.SelectedEvent from the shared App.Model, reloading each time the
 * page appears, and opens a detail page for a tapped participant. Loading fills in missing image
 * URLs from the image ID.
 */
using VELRILIO.ObleBex.Models;

namespace VELRILIO.ObleBex.App.Views;

public partial class PesertaPage : ContentPage
{
    public PesertaPage()
    {
        InitializeComponent();

        Appearing += PesertaPage_Appearing;
    }

    private void PesertaPage_Appearing(object? sender, EventArgs e)
    {
        LoadPeserta();
    }

    private async void allPeserta_ItemTapped(object sender, ItemTappedEventArgs e)
    {
        var item = (PesertaModel)e.Item;

        // The detail page gets the shared model and the tapped item, and is loaded before it is
        // pushed.
        var peserta = new PesertaDetailPage
        {
            Model = App.Model!,
            SelectedPeserta = item
        };
        peserta.LoadPeserta();

        await Navigation.PushAsync(peserta);
    }


    public void LoadPeserta()
    {
        ShowProgress(true);

        allPeserta.ItemsSource = null;

        if (App.Model is not null && App.SelectedEvent is not null)
        {
            var data = App.Model.Peserta.Where(p => p.EventID == App.SelectedEvent.Id);
            // Where is lazy, so Count, the loop and the binding each re-run the filter; with no
            // matches the list stays empty.
            if (data is not null && data.Count() > 0)
            {
                foreach (var item in data)
                {
                    // Only empty URLs are replaced, so an existing URL is kept.
                    if (string.IsNullOrEmpty(item.ImageUrl))
                    {
                        item.ImageUrl = $"https://events.example/EventApi/VNext/v3/api/Image/{item.ImageId}";
                    }
                }

                allPeserta.ItemsSource = data;
            }
        }

        ShowProgress(false);
    }

    void ShowProgress(bool show)
    {
        indicator.IsRunning = show;
        indicator.IsVisible = show;
        indicator.IsEnabled = show;
    }
}
