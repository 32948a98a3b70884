/*
 * Extends NotificationModel with a preformatted local date and a read flag. Unread turns that flag
 * into Bold for unread items and None for read ones.
 */
using VELRILIO.ObleBex.Models;
using Microsoft.Maui.Controls;

namespace VELRILIO.ObleBex.App.Models
{
    public class MaklumanModel : NotificationModel
    {
        public string DisplayDate { get; set; }

        public bool Read { get; set; }

        public FontAttributes Unread
        {
            get { return Read ? FontAttributes.None : FontAttributes.Bold; }
        }
    }
}
