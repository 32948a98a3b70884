/*
 * Loads notifications for a device and turns them into list items with a local display time and a
 * read flag. The server returns the items for the given device, platform and event id, and the
 * read state comes only from the local list in Settings.MaklumanRead, not from the server. The
 * result is never null: a failed call gives an empty list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using VELRILIO.ObleBex.App.Models;
using VELRILIO.ObleBex.Models;

namespace VELRILIO.ObleBex.App.Services
{
    public class NotificationService
    {
        /// <summary>
        /// General notifications are requested with event id 0.
        /// </summary>
        public async Task<List<MaklumanModel>> GetMaklumanAm(string remoteId, string platform)
        {
            return await GetMakluman(remoteId, platform, 0);
        }

        public async Task<List<MaklumanModel>> GetMakluman(string remoteId, string platform, int eventId)
        {
            using (var service = new RestService())
            {
                var model = new NotificationModel()
                {
                    RemoteId = remoteId,
                    Platform = platform,
                    EventId = eventId
                };

                var result = await service.Post<NotificationModel, List<NotificationModel>>(model, "Notification");
                var makluman = new List<MaklumanModel>();

                // A failed call or empty reply leaves the list empty, so callers can bind it
                // directly.
                if (result == null)
                    return makluman;

                foreach (var item in result)
                {
                    var maklumanModel = new MaklumanModel()
                    {
                        RemoteId = item.RemoteId,
                        Platform = item.Platform,
                        EventId = item.EventId,
                        Title = item.Title,
                        Message = item.Message,
                        SentAt = item.SentAt,
                        DisplayDate = GetLocalDate(item.SentAt),
                        Read = GetReadFlag(item.RemoteId),
                    };

                    makluman.Add(maklumanModel);
                }

                return makluman;
            }
        }

        /// <summary>
        /// Takes the first stored entry with the same RemoteId; a missing list or entry counts as
        /// unread, which MaklumanModel shows in bold.
        /// </summary>
        private bool GetReadFlag(string remoteId)
        {
            var list = Settings.MaklumanRead;

            if (list != null)
            {
                var read = list.FirstOrDefault(p => p.RemoteId == remoteId);

                if (read != null)
                    return read.Read;
            }

            return false;
        }

        /// <summary>
        /// SentAt is read as UTC, and a value whose Kind is Local makes the conversion throw. For
        /// example, 14:30 UTC on a UTC+8 device shows as 10:30 with the PM designator of the
        /// current culture.
        /// </summary>
        string GetLocalDate(DateTime sentAt)
        {
            return TimeZoneInfo.ConvertTimeFromUtc(sentAt, TimeZoneInfo.Local)
                .ToString(Constants.DateFormatNotification);
        }
    }
}
