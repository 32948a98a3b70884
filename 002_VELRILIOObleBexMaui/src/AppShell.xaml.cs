/*
 * Registers the dashboard route, then fills the flyout header with the signed-in user's name,
 * photo and selected event dates; the menu item signs out by clearing stored session values and
 * replacing the main page.
 */
using VELRILIO.ObleBex.App.Views;

namespace VELRILIO.ObleBex.App;

public partial class AppShell : Shell
{
    public AppShell()
    {
		InitializeComponent();

        Routing.RegisterRoute(nameof(DashboardPage), typeof(DashboardPage));

        LoadProfile();
    }

    public void LoadProfile()
    {
        var userModel = Settings.Model;

        // The header is filled only when a user is signed in and a stored model exists.
        if (App.IsUserLoggedIn && userModel is not null)
        {
            lblName.Text = userModel.Name;
            imgUser.Source = ImageSource.FromUri(new Uri($"https://api.example/EventApi/VNext/v3/api/Image/{userModel.User.ImageId}"));

            if(App.SelectedEvent is not null)
            {
                lblAktiviti.Text = App.SelectedEvent.NamaEvent;
                lblTarikh.Text = $"{App.SelectedEvent.TarikhMula.ToShortDateStringMY()} - {App.SelectedEvent.TarikhAkhir.ToShortDateStringMY()}";
            }
        }
    }

    private void MenuItem_Clicked(object sender, EventArgs e)
    {
        // The login flag, token, model and its date are all reset before the page swap.
        App.IsUserLoggedIn = false;
        Settings.AuthToken = string.Empty;
        Settings.Model = null;
        Settings.ModelDate = DateTime.MinValue;

        Application.Current.MainPage = new SelectLoginPage();
    }
}
