/*
 * Shows one AgendaModel's details and opens its attachments in the system browser when tapped.
 * LoadAgenda copies SelectedAgenda into the labels, so the property must be set before that call;
 * setting it alone changes nothing on screen. When the page disappears, it may also pop itself
 * from the navigation stack.
 */
using VELRILIO.ObleBex.Models;
using System.Runtime.CompilerServices;

namespace VELRILIO.ObleBex.App.Views;

public partial class AgendaDetailPage : ContentPage
{

    public AgendaModel SelectedAgenda { get; set; }

    public AgendaDetailPage()
	{
		InitializeComponent();

		Disappearing += AgendaDetailPage_Disappearing;
	}



    private async void AgendaDetailPage_Disappearing(object? sender, EventArgs e)
    {
		// Pop only when the user has left this page's tab: on back, or with a page over it, its tab stays current.
		if (Parent != Shell.Current?.CurrentItem?.CurrentItem)
			await Navigation.PopAsync();
    }

    private async void agendaAttach_ItemTapped(object? sender, ItemTappedEventArgs e)
    {
        if (e.Item != null)
        {
            var attachment = (AttachmentModel)e.Item;
            // The URL is the fixed endpoint plus AttachmentId; if it does not form an absolute
            // URI, the tap does nothing.
            if (Uri.TryCreate($"https://portal.example/EventsApi/VNext/v3/api/Attachment/{attachment.AttachmentId}", UriKind.Absolute, out Uri? uri))
                await Browser.Default.OpenAsync(uri, BrowserLaunchMode.SystemPreferred);

        }
    }

    public void LoadAgenda()
    {
        if (SelectedAgenda != null)
        {
            var agenda = SelectedAgenda;
            // A speaker counts as present only when the name is non-empty and not the literal
            // "Tiada Penceramah"; the else-if below is its exact opposite, so for a non-null
            // agenda exactly one branch runs.
            if (agenda != null && !string.IsNullOrEmpty(agenda.NamaPenceramah) && agenda.NamaPenceramah != "Tiada Penceramah")
            {
                NamaProgram.Text = agenda.NamaProgram;
                Tarikh.Text = agenda.Tarikh.ToString(Constants.DateFormat);
                Lokasi.Text = agenda.Lokasi;
                Alamat.Text = agenda.Alamat;
                MasaMulaAkhir.Text = agenda.MasaMulaAkhir;

                lblPenceramah.IsVisible = true;
                NamaPenceramah.IsVisible = true;
                NamaPenceramah.Text = agenda.NamaPenceramah;
            }
            else if (agenda != null && (string.IsNullOrEmpty(agenda.NamaPenceramah) || agenda.NamaPenceramah == "Tiada Penceramah"))
            {
                NamaProgram.Text = agenda.NamaProgram;
                Tarikh.Text = agenda.Tarikh.ToString(Constants.DateFormat);
                Lokasi.Text = agenda.Lokasi;
                Alamat.Text = agenda.Alamat;
                MasaMulaAkhir.Text = agenda.MasaMulaAkhir;

                // Only visibility changes here, so NamaPenceramah keeps any earlier text, just
                // hidden.
                lblPenceramah.IsVisible = false;
                NamaPenceramah.IsVisible = false;

            }

            if (agenda != null)
            {
                // This runs whether or not a speaker is listed, so attachments always show.
                agendaAttach.ItemsSource = agenda.Attachments;
            }
        }

    }

}
