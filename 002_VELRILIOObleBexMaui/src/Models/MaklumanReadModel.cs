/*
 * Pairs a notification's RemoteId with its read state; NotificationService searches a list of
 * these in Settings.
 */
namespace VELRILIO.ObleBex.App.Models
{
    public class MaklumanReadModel
    {
        public string RemoteId { get; set; }

        public bool Read { get; set; }
    }
}
