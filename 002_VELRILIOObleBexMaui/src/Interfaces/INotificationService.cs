/*
 * Defines the notification contract: an event carrying a title, a body and string data, plus
 * methods for the device token, topic subscriptions and clearing notifications. The args
 * constructor starts Data as an empty dictionary, so handlers can read it without a null check
 * unless it is reassigned.
 */
using System;

namespace VELRILIO.ObleBex.App.Interfaces
{
    public class NotificationEventArgs : EventArgs
    {
        public string Title { get; set; }

        public string Body { get; set; }

        public System.Collections.Generic.IDictionary<string, string> Data { get; set; }

        public NotificationEventArgs()
        {
            Data = new System.Collections.Generic.Dictionary<string, string>();
        }
    }

    public interface INotificationService
    {
        string GetToken();

        void SubscribeTopic(string topic);

        void ClearAll();

        event EventHandler<NotificationEventArgs> NotificationReceived;
    }
}
