/*
 * Shows the biometric login switch according to Settings.IsBiometricEnabled and lets the user turn
 * it off. Turning it off stores "N" and removes the saved Username and Password from secure
 * storage.
 */
namespace VELRILIO.ObleBex.App.Views;

public partial class TetapanPage : ContentPage
{
	public TetapanPage()
	{
		InitializeComponent();

		SetSettingsValue();
	}

	private void SetSettingsValue()
	{
		if (Settings.IsBiometricEnabled == "Y")
		{
			switchBiometric.IsEnabled = true;
			switchBiometric.IsToggled = true;
		}
		else
		{
            switchBiometric.IsEnabled = false;
            switchBiometric.IsToggled = false;

			lblBiometric.Text = "Sila aktifkan login biometrik sewaktu login ke aplikasi";
		}
	}

	private void switchBiometric_Toggled(object sender, ToggledEventArgs e)
	{
		// Only switching off is handled; the switch is then disabled, so it cannot be turned back
		// on from this page.
		if (switchBiometric.IsToggled == false)
		{
			switchBiometric.IsEnabled = false;

			lblBiometric.Text = "Sila aktifkan semula login biometrik sewaktu login ke aplikasi";

			try
			{
				Settings.IsBiometricEnabled = "N";

				SecureStorage.Default.Remove("Username");
				SecureStorage.Default.Remove("Password");
			}
			catch (Exception)
			{
				// Possible that device doesn't support secure storage on device.
			}
		}
	}
}
