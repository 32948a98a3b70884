/*
 * Shows the info entries of the selected event as a grouped list. When the page appears, it
 * compares App.SelectedEvent's Id with _currentEventId and calls LoadInfo if they differ. LoadInfo
 * keeps the entries of App.Model.Info whose EventID matches and groups runs of entries that share
 * the same nama, each group headed by that nama.
 */
using VELRILIO.ObleBex.Models;
using Microsoft.Maui.Controls;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace VELRILIO.ObleBex.App.Views;

public partial class InfoListPage : ContentPage
{
    private int _currentEventId;
    /// <summary>
    /// One group for the grouped list bound to allInfo: the items under one header.
    /// </summary>
    public class InfoGroup : List<InfoItem>
    {
        public string Header { get; set; }

        public InfoGroup()
        {
        }

        public InfoGroup(List<InfoItem> list)
        {
            AddRange(list);
        }
    }
    public class InfoItem : InfoModel
    {
    }

    public class InfoViewModel : INotifyPropertyChanged
    {
        private ObservableCollection<InfoGroup> _infoGroup = new();
        public ObservableCollection<InfoGroup> InfoGroup
        {
            get { return _infoGroup; }
            set
            {
                if (_infoGroup != value)
                {
                    _infoGroup = value;
                    if (PropertyChanged != null)
                    {
                        PropertyChanged.Invoke(this, new PropertyChangedEventArgs(nameof(InfoGroup)));
                    }
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }

    public InfoListPage()
    {
        InitializeComponent();
        Appearing += InfoListPage_Appearing;
    }

    private void InfoListPage_Appearing(object? sender, EventArgs e)
    {
        if (App.SelectedEvent != null)
        {
            if (App.SelectedEvent.Id != _currentEventId)
            {
                // Cleared first so that if App.Model is null, LoadInfo assigns nothing and the
                // page does not keep showing the previous groups.
                allInfo.ItemsSource = null;
                LoadInfo();
            }
        }
    }

    public void LoadInfo()
    {
        if (App.Model != null)
        {
            if (App.SelectedEvent != null)
            {
                string headerSebelumIni = string.Empty;
                IEnumerable<InfoModel> info = App.Model.Info.Where(p => p.EventID == App.SelectedEvent.Id);
                ObservableCollection<InfoGroup> InfoGroups = new();
                InfoGroup infoGroup = new();
                
                foreach (var x in info)
                {
                    // A new group starts only when nama differs from the previous entry, so the
                    // source order decides grouping: names A, A, B, A give three groups holding 2,
                    // 1 and 1 items.
                    if (headerSebelumIni != x.nama)
                    {
                        headerSebelumIni = x.nama;
                        infoGroup = new();
                        infoGroup.Header = x.nama;
                        InfoGroups.Add(infoGroup);
                    }
                    // Only alamat, nama, notel and jenis are copied into the item.
                    InfoItem item = new InfoItem();
                    item.alamat = x.alamat;
                    item.nama = x.nama;
                    item.notel = x.notel;
                    item.jenis = x.jenis;

                    infoGroup.Add(item);
                }
                allInfo.ItemsSource = InfoGroups;
            }
        }
    }

    private void NoTel_Focused(object sender, FocusEventArgs e)
    {

    }
}
