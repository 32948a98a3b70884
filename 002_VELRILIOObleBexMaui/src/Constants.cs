/*
 * Holds the app's compile-time settings: API addresses, display and SQLite date formats, role
 * names, notification payload keys and topic names, platform names and the ADFS sign-in values.
 * The display date formats are the ones the converter, the date extension and the notification and
 * program services use when they turn dates into text.
 */
namespace VELRILIO.ObleBex.App
{
    public static class Constants
    {
        public const string UrlBaseApi = "https://events.example/EventApi/VNext/v3/api/";
        public const string UrlBase = "https://events.example/EventApi/VNext/v3/";

        public const string AppName = "QUADALOR Events";
        /// <summary>
        /// Day/month/year pattern shared by DateTimeStringConverter, ToShortDateStringMY and
        /// ProgramService group headings.
        /// </summary>
        public const string DateFormat = "dd/MM/yyyy";
        /// <summary>
        /// Uses a 12-hour clock with an AM/PM designator; NotificationService formats local send
        /// times with it.
        /// </summary>
        public const string DateFormatNotification = "dd/MM/yyyy hh:mm tt";
        public const string HostName = "events.example";
        /// <summary>
        /// When this is the login username, LoginService keeps the password as the signature.
        /// </summary>
        public const string UsernameQRCode = "qrcode";
        public const string UsernameAdfs = "velrilio-adfs";

        public const string RolePentadbir = "Pentadbir";
        public const string RoleUrusetia = "Urusetia";
        public const string RolePengguna = "Pengguna";

        public const int EventTypeMeeting = 2;

        // Notifications
        public const string NotifKeyRemoteId = "hev_remoteid";
        public const string NotifKeySentAt = "hev_sentat";
        public const string NotifKeyEventId = "hev_eventid";
        public const string NotifKeyTitle = "title";
        public const string NotifKeyBody = "body";
        public const string NotifKeyLocalId = "hev_localid";
        public const string TopicMakluman = "HEVMakluman";
        public const string TopicEventPrefix = "HEVEvent-";

        // SQLite
        public const string SqliteDateFormat = "yyyy-MM-dd HH:mm:ss.fff";
        public const string SqliteDbName = "HEv.db3";

        // Platform
        public const string PlatformAndroid = "Android";
        public const string PlatformiOS = "iOS";

        /// <summary>
        /// Composite format string: {0} takes the client id, {1} the resource name after the
        /// prefix, and {2} the redirect address.
        /// </summary>
        public const string AdfsServiceUrl = "https://sso.example/adfs/oauth2/authorize?response_type=code&client_id={0}&resource=urn:oauth:{1}&redirect_uri={2}&prompt=login";
        public const string AdfsClientId = "YOUR_ADFS_CLIENT_ID";
        public const string AdfsCallbackUrl = "https://events.example/OAuth/Callback";
        public const string AdfsCallbackUrlTest = "https://events-test.example/OAuth/MCallback";
    }
}
