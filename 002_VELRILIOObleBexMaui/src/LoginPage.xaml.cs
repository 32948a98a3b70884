/*
 * Signs a user in with a username and password through LoginService. On success it stores the
 * returned model in App and Settings, records the UTC time and replaces the main page with
 * AppShell. After a successful login on a device that has biometrics but has not enabled them, it
 * offers biometric login. If the fingerprint check passes, it keeps the credentials in
 * SecureStorage and records the outcome as a "Y"/"N" flag in Settings. The biometric button reads
 * those credentials back and goes through the same Login path.
 */
using VELRILIO.ObleBex.App.Services;
using VELRILIO.ObleBex.Models;
using Plugin.Fingerprint;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Text.Json;

namespace VELRILIO.ObleBex.App;

public partial class LoginPage : ContentPage
{
	public LoginPage()
	{
		InitializeComponent();
		// Only "Y" shows the button, and only ConfirmBiometric sets "Y", so the button appears on
		// later visits once enabling has succeeded.
		if (Settings.IsBiometricEnabled == "Y")
		{
			btnBiometric.IsVisible = true;
		}
	}
	private async void Button_Clicked(object sender, EventArgs e)
	{
		await Login(txtUsername.Text, txtPassword.Text);
	}

	/// <summary>
	/// Both the password button and the biometric button call this. A null result or one with Error
	/// set counts as a failed login.
	/// </summary>
	private async Task Login(string username, string password) 
	{
		ShowProgress(true);
		var loginModel = new LoginModel() 
		{ 
			NoPengenalan = username,
			Password = password
		};
		var service = new LoginService();
		var result = await service.Authenticate(new Models.LoginDataModel() 
		{ 
			username = loginModel.NoPengenalan,
			password = loginModel.Password,
			grant_type = "password"
		});
		ShowProgress(false);

		if (result != null && !result.Error)
		{
			App.Model = result;
			Settings.Model = result;
			Settings.ModelDate = DateTime.Now.ToUniversalTime();
			App.IsUserLoggedIn = true;
			// This is awaited before the page swap so the prompts appear here while txtUsername
			// and txtPassword still hold the credentials that ConfirmBiometric saves.
			await ConfirmBiometric();

			Application.Current.MainPage = new AppShell();
		}
		else 
		{
			MessageLabel.Text = "Log Masuk Tidak Berjaya!";
			// Only the password is cleared, so the user can retry with the same username.
			txtPassword.Text = string.Empty;
		}
	}	

	private async Task ConfirmBiometric()
	{
		var isBiometricAvailable = await CrossFingerprint.Current
			.IsAvailableAsync(false);

		// Because anything other than "Y" passes this check, a refusal or failure that recorded
		// "N" leads to the same prompt on the next successful login.
		if (isBiometricAvailable && Settings.IsBiometricEnabled != "Y") 
		{
			var isBiometric = await this.DisplayAlert("Biometric Login", "Adakah anda ingin menggunakan Biometric?", "Ya", "Tidak");

			if (isBiometric)
			{
				var pr = new Plugin.Fingerprint.Abstractions.AuthenticationRequestConfiguration("Validate that you have fingers", "Because without them you will not be able to access");
				var result = await CrossFingerprint.Current.AuthenticateAsync(pr);

				if (result.Authenticated)
				{
					try
					{
						await SecureStorage.Default.SetAsync("Username", txtUsername.Text);
						await SecureStorage.Default.SetAsync("Password", txtPassword.Text);
						Settings.IsBiometricEnabled = "Y";
					}
					catch (Exception)
					{
						// A storage failure records "N", so the flag never reads "Y" unless both
						// values were written.
						Settings.IsBiometricEnabled = "N";
					}
				}
				else
				{
					Settings.IsBiometricEnabled = "N";
				}
			}
			else 
			{
				Settings.IsBiometricEnabled = "N";
			}
			// The message is chosen from the flag just set, so each branch above produces one of
			// the two alerts.
			var message = "Login biometrik berjaya diaktifkan";

			if (Settings.IsBiometricEnabled == "N")
			{
				message = "Login biometrik tidak berjaya diaktifkan";
			}
			await DisplayAlert("Makluman", message, "OK");
		}
	}
	/// <summary>
	/// All three properties follow one flag, so the indicator is visible and animated only while a
	/// login is in progress.
	/// </summary>
	private void ShowProgress(bool show)
	{
		indicator.IsRunning = show;
		indicator.IsVisible = show;
		indicator.IsEnabled = show;
	}
	private async void TapGestureRecognizer_Tapped(object sender, TappedEventArgs e)
	{
		await Browser.Default.OpenAsync("https://event.portal.example/Account/Forgot.aspx", BrowserLaunchMode.SystemPreferred);
	}

	private async void btnBiometric_Clicked(object sender, EventArgs e)
	{
		// A rejected fingerprint, a missing stored value or an exception all lead to the single
		// alert below. Once Login runs without throwing, it reports its own outcome.
		var success = true;
		try
		{
			// this will set username/password with data from SecureStorage
			var pr = new Plugin.Fingerprint.Abstractions.AuthenticationRequestConfiguration("Validate that you have fingers", "Because without them you will not be able to access");
			var result = await CrossFingerprint.Current.AuthenticateAsync(pr);

			if (result.Authenticated)
			{
				var username = await SecureStorage.Default.GetAsync("Username");
				var password = await SecureStorage.Default.GetAsync("Password");

				// Both values are needed, and ConfirmBiometric only writes them together after a
				// passed fingerprint check.
				if (!string.IsNullOrEmpty(username) && !string.IsNullOrEmpty(password))
				{
					await Login(username, password);
				}
				else 
				{
					success = false;
				}	
			}
			else 
			{
				success = false;
			}
			
		}
		catch (Exception)
		{
			success = false;
		}

		if (!success) 
		{
			await DisplayAlert("Makluman", "Login biometrik tidak berjaya. Sila login seperti biasa.", "OK");
		}
	}

    private void TapGestureRecognizer_Kembali(object sender, TappedEventArgs e)
    {
        Application.Current.MainPage = new SelectLoginPage();
    }

    /// <summary>
    /// This opens the same page as TapGestureRecognizer_Tapped and differs only in taking plain
    /// EventArgs.
    /// </summary>
    private async void TapGestureRecognizer_Tapped_1(object sender, EventArgs e)
    {
        await Browser.Default.OpenAsync("https://event.portal.example/Account/Forgot.aspx", BrowserLaunchMode.SystemPreferred);
	}

    /// <summary>
    /// This does the same as TapGestureRecognizer_Kembali, with a plain EventArgs parameter.
    /// </summary>
    private void TapGestureRecognizer_Tapped_2(object sender, EventArgs e)
    {
        Application.Current.MainPage = new SelectLoginPage();
    }
}
