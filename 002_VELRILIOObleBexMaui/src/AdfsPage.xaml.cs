/*
 * Hosts a web view for ADFS sign-in and turns the authorization code from the callback URL into an
 * app login. Load sets the page address, and each navigation is checked for the callback. On a
 * match, the code is sent to LoginService as the password, paired with a fixed username and
 * grant_type "password". On success, the result is stored in App and Settings and the main page
 * becomes AppShell. On failure, an error message is shown.
 */
using VELRILIO.ObleBex.App.Models;
using VELRILIO.ObleBex.App.Services;
using VELRILIO.ObleBex.Models;
using System;
using System.Threading.Tasks;
using System.Web;

namespace VELRILIO.ObleBex.App;

public partial class AdfsPage : ContentPage
{
    public AdfsPage()
	{
		InitializeComponent();

        AdfsWebView.Navigated += AdfsWebView_Navigated;
	}

    private async void AdfsWebView_Navigated(object sender, WebNavigatedEventArgs e)
    {
        // This is a plain substring test run on every navigation, so a URL such as
        // ".../Callback?code=abc" starts the login.
        if (e.Url.Contains("Callback?code"))
        {
            await LoginAdfs(e.Url);
        }
    }

    private async Task LoginAdfs(string url)
    {
        // Hiding the web view and showing the indicator replaces the sign-in page with progress
        // while the token request runs.
        AdfsWebView.IsVisible = false;
        ShowProgress(true);

        var encoded = new Uri(url);
        // For "?code=abc&state=x" Get returns "abc"; if there is no code parameter it returns
        // null, and that null is still passed to Login.
        var code = HttpUtility.ParseQueryString(encoded.Query).Get("code");        

        await Login(Constants.UsernameAdfs, code);

        // On success MainPage has already been replaced; on failure this brings back the back
        // label next to the error message.
        ShowProgress(false);
    }

    private void ShowProgress(bool show)
    {
        indicator.IsRunning = show;
        indicator.IsVisible = show;
        indicator.IsEnabled = show;
        lblKembali.IsVisible = !show;
    }

    public void Load(string url)
    {
        AdfsWebView.Source = url;
    }
        
    private async Task Login(string username, string password)
    {
        var svc = new LoginService();
        var model = new LoginDataModel() { username = username, password = password, grant_type = "password" };
        LoginModel result = await svc.Authenticate(model);
        if (result != null && !result.Error)
        {
            App.Model = result;
            Settings.Model = result;
            // Saved alongside the model to record, in UTC, when this login result was stored.
            Settings.ModelDate = DateTime.UtcNow;
            App.IsUserLoggedIn = true;
            Application.Current.MainPage = new AppShell();                
        }
        else
        {
            MessageLabel.Text = "Log Masuk Tidak Berjaya!";
        }
    }

    private void BtnBack_Clicked(object sender, EventArgs e)
    {
        Application.Current.MainPage = new SelectLoginPage();
    }
}
