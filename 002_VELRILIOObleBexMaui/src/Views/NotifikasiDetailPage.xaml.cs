/*
 * Shows one notification's title, date and message and, each time the page appears, records that
 * notification as read in Settings.MaklumanRead. The caller sets Model and calls LoadNotifikasi
 * before pushing the page. The Appearing handler then either flips an existing unread entry to
 * read or appends a new entry, creating the list when none is stored yet.
 */
using VELRILIO.ObleBex.App.Models;
using VELRILIO.ObleBex.App.Services;
using VELRILIO.ObleBex.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VELRILIO.ObleBex.App.Views;

public partial class NotifikasiDetailPage : ContentPage
{
    public MaklumanModel Model { get; set; }

    public NotifikasiDetailPage()
    {
        InitializeComponent();

        Appearing += NotifikasiDetailPage_Appearing;
    }

    private void NotifikasiDetailPage_Appearing(object sender, EventArgs e)
    {
        if (Model != null)
        {
            var list = Settings.MaklumanRead;
            if (list != null)
            {
                // Entries are matched by RemoteId; SingleOrDefault throws if the stored list holds
                // two entries with the same id.
                var readMaklumat = list.SingleOrDefault(p => p.RemoteId == Model.RemoteId);
                if (readMaklumat != null && !readMaklumat.Read)
                {
                    readMaklumat.Read = true;
                    Settings.MaklumanRead = list;
                }
                else if (readMaklumat == null)
                {
                    AddReadCount(list);
                }
            }
            else
            {
                // With nothing stored yet, a fresh list starts with just this notification's
                // entry.
                list = new List<MaklumanReadModel>();
                AddReadCount(list);
            }
        }
    }

    private void AddReadCount(List<MaklumanReadModel> list)
    {
        var read = new MaklumanReadModel()
        {
            RemoteId = Model.RemoteId,
            Read = true
        };
        list.Add(read);
        Settings.MaklumanRead = list;
    }

    public void LoadNotifikasi()
    {
        if (Model != null)
        {
            Title.Text = Model.Title;
            Tarikh.Text = Model.DisplayDate;
            Message.Text = Model.Message;
        }
    }
}
