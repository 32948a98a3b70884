/*
 * Lists notifications and opens a detail page for the one tapped. The first time the page appears,
 * it fetches the list from NotificationService and keeps it in _list: the general list when
 * MaklumanAm is set, otherwise the list for App.SelectedEvent. Later appearances, such as
 * returning from a detail page, only copy read flags from Settings.MaklumanRead onto the cached
 * items. Pull-to-refresh fetches again.
 */
using VELRILIO.ObleBex.App.Models;
using VELRILIO.ObleBex.App.Services;
using VELRILIO.ObleBex.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace VELRILIO.ObleBex.App.Views;

public partial class NotifikasiPage : ContentPage
{
    List<MaklumanModel> _list;

    public bool MaklumanAm { get; set; }

    public NotifikasiPage()
    {
        InitializeComponent();

        Appearing += NotifikasiPage_Appearing;
    }

    private async void NotifikasiPage_Appearing(object sender, EventArgs e)
    {
        // _list stays null until a fetch yields a list, so a fetch that ends with no list runs
        // again the next time the page appears.
        if (_list == null)
        {
            await Load();
        }
        else
        {
            UpdateReadFlag();
        }
    }

    private async Task Load()
    {
        ShowProgress(true);
        await LoadMakluman();
        ShowProgress(false);
    }

    private void ShowProgress(bool show)
    {
        indicator.IsRunning = show;
        indicator.IsVisible = show;
        indicator.IsEnabled = show;
    }

    public async Task LoadMakluman()
    {
        var svc = new NotificationService();
        // Platform stays empty on platforms other than Android and iOS.
        var platform = string.Empty;
        if (DeviceInfo.Current.Platform == DevicePlatform.Android)
            platform = Constants.PlatformAndroid;
        else if (DeviceInfo.Current.Platform == DevicePlatform.iOS)
            platform = Constants.PlatformiOS;

        List<MaklumanModel> list = null;
        if (MaklumanAm)
        {
            list = await svc.GetMaklumanAm(null, platform);
        }
        else if (App.SelectedEvent != null)
        {
            list = await svc.GetMakluman(null, platform, App.SelectedEvent.Id);
        }

        ListMakluman.ItemsSource = list;
        _list = list;
    }

    private async void ListMakluman_ItemTapped(object sender, ItemTappedEventArgs e)
    {
        var makluman = e.Item as MaklumanModel;
        if (makluman != null)
        {
            var page = new NotifikasiDetailPage();
            page.Model = makluman;
            page.LoadNotifikasi();
            await Navigation.PushAsync(page);
        }
    }

    private async void ListMakluman_Refreshing(object sender, EventArgs e)
    {
        ListMakluman.IsRefreshing = true;
        await Load();
        ListMakluman.IsRefreshing = false;
    }

    private void UpdateReadFlag()
    {
        var list = Settings.MaklumanRead;
        if (list != null)
        {
            foreach (var item in _list)
            {
                // Items with no stored entry keep their current Read value.
                var read = list.SingleOrDefault(p => p.RemoteId == item.RemoteId);
                if (read != null)
                {
                    item.Read = read.Read;
                }
            }
        }

        // Clearing ItemsSource first makes the view rebind to the same list, so the changed Read
        // values show.
        ListMakluman.ItemsSource = null;
        ListMakluman.ItemsSource = _list;
    }
}
