/*
 * Shows the selected event's map name and country and opens the device's maps app at the event's
 * coordinates. The fields are cleared and refilled on every appearance. The map button is hidden
 * when the event has no coordinates.
 */
namespace VELRILIO.ObleBex.App.Views
{
    public partial class MapPage : ContentPage
    {
        public MapPage()
        {
            InitializeComponent();
            this.Appearing += MapPage_Appearing;
        }

        void MapPage_Appearing(object sender, EventArgs e)
        {
            MapName.Text = string.Empty;
            MapCountry.Text = string.Empty;
            if (App.SelectedEvent != null)
            {
                // The button is hidden only when both coordinates are empty, so a single non-empty
                // value still shows it.
                if (string.IsNullOrEmpty(App.SelectedEvent.Latitude) && string.IsNullOrEmpty(App.SelectedEvent.Longitude))
                {
                    btnmap.IsVisible = false;
                }
                else
                {
                    btnmap.IsVisible = true;
                }


                MapName.Text = App.SelectedEvent.MapName;
                MapCountry.Text = App.SelectedEvent.MapCountry;
            }
        }

        async void Button_Clicked(object sender, EventArgs e)
        {
            // Picks a maps URI scheme per platform; platforms other than iOS, Mac Catalyst,
            // Android and WinUI open nothing.
            if (DeviceInfo.Current.Platform == DevicePlatform.iOS || DeviceInfo.Current.Platform == DevicePlatform.MacCatalyst)
            {
                await Launcher.OpenAsync($"http://maps.apple.com/?sll={App.SelectedEvent.Latitude},{App.SelectedEvent.Longitude}&daddr={App.SelectedEvent.MapName}&z=15&t=m");
            }
            else if (DeviceInfo.Current.Platform == DevicePlatform.Android)
            {
                // The geo:0,0?q=lat,lng(label) form asks Android map apps to drop a pin labelled
                // with MapName.
                await Launcher.OpenAsync($"geo:0,0?q={App.SelectedEvent.Latitude},{App.SelectedEvent.Longitude}({App.SelectedEvent.MapName})");
            }
            else if (DeviceInfo.Current.Platform == DevicePlatform.WinUI)
            {
                await Launcher.OpenAsync("bingmaps:?where=394 Pacific Ave San Francisco CA");
            }
        }
    }
}
