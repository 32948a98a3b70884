/*
 * Resolves event ids from attendance links and records attendance through the backend. GetEventId
 * first cuts the encrypted id out of the URL with GetEventIdFromUrl. It then posts that id to the
 * Crypto endpoint for decryption and parses the plain text it gets back. Both SaveAttendance
 * overloads post to the Attendance endpoint and return the server's reply.
 */
using VELRILIO.ObleBex.Models;
using System;
using System.Threading.Tasks;
using System.Web;

namespace VELRILIO.ObleBex.App.Services
{
    public class AttendanceService
    {
        public async Task<int> GetEventId(string url)
        {
            int eventId = 0;

            var encryptedEventId = this.GetEventIdFromUrl(url);

            using (var service = new RestService())
            {
                var cryptoRequest = new CryptoModel();
                cryptoRequest.Encrypt = false;
                cryptoRequest.CipherText = encryptedEventId;

                var cryptoResponse = await service.Post<CryptoModel, CryptoModel>(cryptoRequest, "Crypto");

                if (cryptoResponse != null &&
                    !String.IsNullOrWhiteSpace(cryptoResponse.PlainText)
                    && int.TryParse(cryptoResponse.PlainText, out eventId))
                {
                    return eventId;
                }
            }

            // Returns 0 when the crypto reply is null or blank or doesn't parse, since a failed
            // TryParse also leaves eventId at 0.
            return eventId;
        }

        public string GetEventIdFromUrl(string url)
        {
            var eidIndex = url.IndexOf("eid=");
            var keyIndex = url.IndexOf("&k=");
            // A missing eid= or &k= (index -1), or &k= placed before the value, gives an empty
            // string. For "?eid=abc&k=1", eidIndex is 1, so the value starts at 5, and keyIndex 8
            // gives length 3, which is "abc".
            if (eidIndex < 0 || keyIndex < eidIndex + 4)
                return string.Empty;
            var expression = url.Substring(eidIndex + 4, keyIndex - (eidIndex + 4));

            return HttpUtility.UrlDecode(expression);
        }

        public async Task<AttendanceModel> SaveAttendance(int eventId, string userId, string wakil = null)
        {
            var model = new AttendanceModel
            {
                EventId = eventId,
                UserId = userId,
                Wakil = wakil
            };

            using (var service = new RestService())
            {
                model = await service.Post<AttendanceModel, AttendanceModel>(model, "Attendance");
            }

            return model;
        }

        public async Task<AttendanceModel> SaveAttendance(string signature, string userId)
        {
            var attendance = new AttendanceModel
            {
                Signature = signature,
                UserId = userId
            };

            using (var service = new RestService())
            {
                attendance = await service.Post<AttendanceModel, AttendanceModel>(attendance, "Attendance");
            }

            return attendance;
        }
    }
}
