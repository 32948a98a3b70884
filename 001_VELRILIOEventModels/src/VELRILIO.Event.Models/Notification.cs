/*
 * Plain data class for one notification: title, message, topic, send time, token, platform, event
 * and remote ids, and extra string data.
 */
using System;
using System.Collections.Generic;

namespace VELRILIO.ObleBex.Models
{
    public class NotificationModel
    {
        public NotificationModel()
        {
            // DataCollection starts as an empty dictionary so entries can be added at once.
            DataCollection = new Dictionary<string, string>();
        }
        public int Id { get; set; }
        public string Title { get; set; }
        public string Message { get; set; }
        public string Topic { get; set; }
        public DateTime SentAt { get; set; }
        public string Token { get; set; }
        public string Platform { get; set; }
        public int EventId { get; set; }
        public string RemoteId { get; set; }
        public IDictionary<string, string> DataCollection { get; set; }

    }
}
