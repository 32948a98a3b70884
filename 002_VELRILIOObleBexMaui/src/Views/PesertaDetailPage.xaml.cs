/*
 * Shows one selected participant's details on a Shell page and pops the page off the stack once
 * the user leaves its tab. Callers set SelectedPeserta, then call LoadPeserta to fill the labels
 * and photo.
 */
using System.Web;
using VELRILIO.ObleBex.Models;

namespace VELRILIO.ObleBex.App.Views;

public partial class PesertaDetailPage : ContentPage
{
	public List<PesertaModel> peserta { get; set; }
	public PesertaModel SelectedPeserta { get; set; }
	public LoginModel Model { get; set; }
	public PesertaDetailPage()
	{
		InitializeComponent();

        Disappearing += PesertaDetailPage_Disappearing;
	}

    private void PesertaDetailPage_Disappearing(object? sender, EventArgs e)
    {
        // Pop only when the user has left this page's tab: on back, or with a page over it, its tab stays current.
        if (Parent != Shell.Current?.CurrentItem?.CurrentItem)
            _ = Navigation.PopAsync();
    }

    public void LoadPeserta()
    {
        // Reset the phone label's style first, so it is reset even when no participant is
        // selected.
        NoTel.TextColor = Colors.Black;
        NoTel.FontAttributes = FontAttributes.None;

        // With no selection, the labels keep whatever text they last held.
        if (SelectedPeserta != null)
        {

            Name.Text = SelectedPeserta.Name;
            Jawatan.Text = SelectedPeserta.Jawatan;
            Organisasi.Text = SelectedPeserta.Organisasi;
            Negara.Text = SelectedPeserta.Negara;
            Email.Text = SelectedPeserta.Email;
            if (!string.IsNullOrEmpty(SelectedPeserta.NoTel))
            {
                NoTel.TextColor = Colors.Black;
                NoTel.FontAttributes = FontAttributes.None;
            }

            NoTel.Text = SelectedPeserta.NoTel;

            // The Uri constructor throws if ImageUrl is null or not an absolute URI.
            ImagePeserta.Source = ImageSource.FromUri(new Uri(SelectedPeserta.ImageUrl));
        }
    }


}
