/*
 * Shows the image and description of the venue tied to the currently selected event, reading both
 * from the shared App.Model and App.SelectedEvent. Each time the page appears it reloads when an
 * event is selected whose Id differs from _currentEventId. The spinner is shown while loading. The
 * page pops itself when it disappears and ignores the hardware back button.
 */
namespace VELRILIO.ObleBex.App.Views
{
    public partial class LokasiDetailPage : ContentPage
    {
        int _currentEventId;

        public LokasiDetailPage()
        {
            InitializeComponent();
            this.Appearing += LokasiDetailPage_Appearing;
            this.Disappearing += LokasiDetailPage_Disappearing;
        }

        void LokasiDetailPage_Disappearing(object sender, EventArgs e)
        {
            // Popping here removes the page from the navigation stack as soon as it stops being
            // visible.
            Navigation.PopAsync();
        }

        void LokasiDetailPage_Appearing(object sender, EventArgs e)
        {
            if (App.SelectedEvent != null && App.SelectedEvent.Id != _currentEventId)
            {
                LoadLokasiEvent();
            }
        }

        public void LoadLokasiEvent()
        {
            ShowProgress(true);

            if (App.Model != null && App.SelectedEvent != null)
            {
                foreach (var venue in App.Model.Venue)
                {
                    // Venues without an ImageUrl get one built from their VenueId, which changes
                    // the shared model for later reads.
                    if (string.IsNullOrEmpty(venue.ImageUrl))
                    {
                        venue.ImageUrl = $"https://venues.example/EventApi/VNext/v3/api/ImageVenue/{venue.VenueId}";
                    }
                }
                // Takes the first venue whose EventID matches; with no match the image is cleared
                // and a placeholder text is shown instead.
                var venueselected = App.Model.Venue.FirstOrDefault(p => p.EventID == App.SelectedEvent.Id);

                if (venueselected != null)
                {
                    Image.Source = ImageSource.FromUri(new Uri(venueselected.ImageUrl));
                    Keterangan.Text = venueselected.Keterangan;
                }
                else
                {
                    Image.Source = null;
                    Keterangan.Text = "Tiada rekod";
                }
            }
            ShowProgress(false);
        }

		protected override bool OnBackButtonPressed ()
		{
			// Returning true consumes the back press, so the back button never dismisses this
			// page.
			return true;
		}
        private void ShowProgress(bool show)
        {
            indicator.IsRunning = show;
            indicator.IsVisible = show;
            indicator.IsEnabled = show;
        }
    }
}
