/*
 * Holds an event list and its last-update label for binding, and raises PropertyChanged on every
 * assignment so the view redraws. The constructor fills both from the model already in memory or,
 * failing that, the saved one. LoadEvents asks LoginService for a model and, only when one comes
 * back, stores it in App.Model and replaces both values.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using VELRILIO.ObleBex.App.Services;
using VELRILIO.ObleBex.Models;

namespace VELRILIO.ObleBex.App.Models
{
    public class EventViewModel : INotifyPropertyChanged
    {
        private List<EventModel> _items;
        private string _lastUpdate;

        public event PropertyChangedEventHandler PropertyChanged;

        public EventViewModel()
        {
            // If neither model is set, Items stays null rather than becoming an empty list.
            Items = (App.Model ?? Settings.Model)?.Events;
            LastUpdate = GetLastUpdate();
        }

        public List<EventModel> Items
        {
            get { return _items; }
            set
            {
                _items = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Items)));
            }
        }

        public string LastUpdate
        {
            get { return _lastUpdate; }
            set
            {
                _lastUpdate = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(LastUpdate)));
            }
        }

        public async Task LoadEvents(bool refresh)
        {
            var model = await new LoginService().GetModel(refresh);
            if (model != null)
            {
                App.Model = model;
                Items = model.Events;
                LastUpdate = GetLastUpdate();
            }
        }

        private static string GetLastUpdate()
        {
            // The time comes from Settings.ModelDate in local time, not from the model just
            // loaded.
            return "Kemaskini: " + Settings.ModelDate.ToLocalTime().ToString(Constants.DateFormatNotification);
        }
    }
}
