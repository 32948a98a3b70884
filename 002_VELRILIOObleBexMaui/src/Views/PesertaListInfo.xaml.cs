/*
 * Shows every participant in the shared App.Model each time the page appears, rebinding the list
 * so it reflects the current model.
 */
using VELRILIO.ObleBex.Models;

namespace VELRILIO.ObleBex.App.Views;

public partial class PesertaListInfo : ContentPage
{
	public PesertaListInfo()
	{
        InitializeComponent();

        Appearing += PesertaListInfo_Appearing;
    }

    private void PesertaListInfo_Appearing(object? sender, EventArgs e)
    {
        LoadPeserta();
    }

    public LoginModel Model { get; set; } = null!;

    public void LoadPeserta()
    {
        // Cleared first so that a missing model leaves the list empty.
        allPeserta.ItemsSource = null;

        if (App.Model is not null)
        {
            allPeserta.ItemsSource = App.Model.Peserta;
        }
    }
}
