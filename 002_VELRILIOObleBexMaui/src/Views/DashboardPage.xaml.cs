/*
 * Fills a dashboard with the logged-in profile's name and two of its events: one whose
 * TarikhMula–TarikhAkhir range covers today, and the first one that starts later. Each event's Id
 * is written as text into a label. The tap handlers read that Id back and look the event up again
 * in Settings.Model.Events. They then store it in App.SelectedEvent and route to "//Program". The
 * buttons open EventListPage, a NotifikasiPage with MaklumanAm set, or a modal ScannerPage in
 * Kehadiran mode.
 */
using VELRILIO.ObleBex.Models;
using Microsoft.Maui.Controls;

namespace VELRILIO.ObleBex.App.Views;

public partial class DashboardPage : ContentPage
{
    /// <summary>
    /// Replaced by a new page on every btnKehadiran click.
    /// </summary>
    ScannerPage pageScanner;

    public DashboardPage()
    {
        InitializeComponent();

        // The labels are filled once, at construction; when no user is logged in or Settings.Model
        // is null, they keep their XAML values.
        LoadProfile();
    }

    private void LoadProfile()
    {
        var profile = Settings.Model;

        if (App.IsUserLoggedIn && profile != null)
        {          
            lblName.Text = profile.Name;

            // Comparing against midnight keeps an event whose TarikhAkhir is today at 00:00
            // counted as current.
            DateTime today = DateTime.Now.Date;

            // Events are ordered by Id, not by date, so among overlapping or later events the
            // lowest Id wins, not the soonest.
            var currentEvent = profile.Events.OrderBy(x => x.Id).FirstOrDefault(p => p.TarikhMula <= today && p.TarikhAkhir >= today);
            var futureEvent = profile.Events.OrderBy(x => x.Id).FirstOrDefault(p => p.TarikhMula > today);
         
            if (currentEvent != null)
            {
                lblSemasa.Text = currentEvent.NamaEvent;
                lblTarikhSemasa.Text = $"{currentEvent.TarikhMula.ToString(Constants.DateFormat)} - {currentEvent.TarikhAkhir.ToString(Constants.DateFormat)}";
                lblIdSemasa.Text = currentEvent.Id.ToString();
            }
            else
            {
                lblSemasa.Text = "Tiada";
                // An empty Id label makes the matching tap handler do nothing.
                lblTarikhSemasa.Text = string.Empty;
                lblIdSemasa.Text = string.Empty;
            }

            if (futureEvent != null)
            {
                lblAkanDatang.Text = futureEvent.NamaEvent;
                lblTarikhAkanDatang.Text = $"{futureEvent.TarikhMula.ToString(Constants.DateFormat)} - {futureEvent.TarikhAkhir.ToString(Constants.DateFormat)}";
                lblIdAkanDatang.Text = futureEvent.Id.ToString();
            }
            else
            {
                lblAkanDatang.Text = "Tiada";
                lblTarikhAkanDatang.Text = string.Empty;
                lblIdAkanDatang.Text = string.Empty;
            }
        }
    }

    private void ImageButton_Clicked(object sender, EventArgs e)
    {
        Navigation.PushAsync(new EventListPage());
    }

    async void TapGestureRecognizer_Tapped(System.Object sender, Microsoft.Maui.Controls.TappedEventArgs e)
    {
        if (!string.IsNullOrEmpty(lblIdSemasa.Text))
        {
            // Parsing succeeds because LoadProfile wrote this text from Id.ToString(); if the
            // event is missing from Settings.Model, no navigation happens.
            var Id = int.Parse(lblIdSemasa.Text);
            var ev = Settings.Model.Events.FirstOrDefault(x => x.Id == Id);

            if (ev != null)
            {
                App.SelectedEvent = ev;
                await Shell.Current.GoToAsync($"//Program");
            }
        }        
    }

    async void TapGestureRecognizer_Tapped_1(System.Object sender, Microsoft.Maui.Controls.TappedEventArgs e)
    {
        if (!string.IsNullOrEmpty(lblIdAkanDatang.Text))
        {
            var Id = int.Parse(lblIdAkanDatang.Text);
            var ev = Settings.Model.Events.FirstOrDefault(x => x.Id == Id);

            if (ev != null)
            {
                App.SelectedEvent = ev;
                await Shell.Current.GoToAsync($"//Program");
            }
        }
    }

    private async void btnMakluman_Clicked(object sender, EventArgs e)
    {
        var page = new NotifikasiPage();
        page.MaklumanAm = true;

        await Navigation.PushAsync(page);
    }

    private async void btnKehadiran_Clicked(object sender, EventArgs e)
    {
        pageScanner = new ScannerPage();
        pageScanner.Mode = ScannerPageMode.Kehadiran;

        // The page is shown modally instead of being pushed onto the navigation stack.
        await Navigation.PushModalAsync(pageScanner);
    }

}
