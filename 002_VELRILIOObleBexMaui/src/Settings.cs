/*
 * Keeps app settings in the platform Preferences store under fixed keys. Plain strings are stored
 * directly, while the read list and the login model are saved as JSON text and parsed again on
 * every read. Each getter reads the store again, so a value written through a setter is what the
 * next get returns.
 */
using VELRILIO.ObleBex.App.Models;
using VELRILIO.ObleBex.Models;
using Newtonsoft.Json;

namespace VELRILIO.ObleBex.App;

public static class Settings
{
    private const string SettingsKey = "settings_key";

    static readonly string SettingsDefault = string.Empty;

    public static List<MaklumanReadModel>? MaklumanRead
    {
        get
        {
            // The key comes from nameof, so renaming this property changes the key, and data saved
            // under the old name is no longer found.
            var value = Preferences.Default.Get(nameof(MaklumanRead), SettingsDefault);

            try
            {
                return JsonConvert.DeserializeObject<List<MaklumanReadModel>>(value);
            }
            catch
            {
                // Stored text that is not valid JSON makes the getter return null instead of
                // throwing.
                return null;
            }
        }
        set
        {
            // Null is written as the empty default; the key is not removed.
            if (value == null)
                Preferences.Default.Set(nameof(MaklumanRead), SettingsDefault);
            else
                Preferences.Default.Set(nameof(MaklumanRead), JsonConvert.SerializeObject(value));
        }
    }

    public static string AuthToken
    {
        get => Preferences.Default.Get(nameof(AuthToken), SettingsDefault);
        set => Preferences.Default.Set(nameof(AuthToken), value);
    }

    public static string UrlBase
    {
        // Falls back to Constants.UrlBase until a value has been set.
        get => Preferences.Default.Get(nameof(UrlBase), Constants.UrlBase);
        set => Preferences.Default.Set(nameof(UrlBase), value);
    }

    public static string IsBiometricEnabled
    {
        get => Preferences.Default.Get(nameof(IsBiometricEnabled), SettingsDefault);
        set => Preferences.Default.Set(nameof(IsBiometricEnabled), value);
    }

    public static string BiometricUsername
    {
        get => Preferences.Default.Get(nameof(BiometricUsername), SettingsDefault);
        set => Preferences.Default.Set(nameof(BiometricUsername), value);
    }

    public static LoginModel? Model
    {
        get
        {
            var value = Preferences.Default.Get("HEvModel", SettingsDefault);

            try
            {
                return JsonConvert.DeserializeObject<LoginModel>(value);
            }
            catch
            {
                return null;
            }
        }
        set
        {
            if (value == null)
                Preferences.Default.Set("HEvModel", SettingsDefault);
            else
                Preferences.Default.Set("HEvModel", JsonConvert.SerializeObject(value));
        }
    }

    public static DateTime ModelDate
    {
        // Returns DateTime.MinValue when no date has been stored yet.
        get => Preferences.Default.Get("HEvModelDate", DateTime.MinValue);
        set => Preferences.Default.Set("HEvModelDate", value);
    }
}
