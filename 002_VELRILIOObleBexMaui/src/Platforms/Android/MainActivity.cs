/*
 * Starts the app as the Android launcher activity, which handles the listed configuration changes
 * itself, and lets the fingerprint plugin find the activity MAUI currently tracks.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Plugin.Fingerprint;

namespace VELRILIO.ObleBex.App;

[Activity(Theme = "@style/Maui.MainTheme.NoActionBar", MainLauncher = true, ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation | ConfigChanges.UiMode | ConfigChanges.ScreenLayout | ConfigChanges.SmallestScreenSize | ConfigChanges.Density)]
public class MainActivity : MauiAppCompatActivity
{
	protected override void OnCreate(Bundle? savedInstanceState)
	{
		base.OnCreate(savedInstanceState);
		// The lambda runs on each plugin request, so it returns whichever activity is current at
		// that point, not this instance as captured at startup.
		CrossFingerprint.SetCurrentActivityResolver(() => Microsoft.Maui.ApplicationModel.Platform.CurrentActivity);
	}
}
