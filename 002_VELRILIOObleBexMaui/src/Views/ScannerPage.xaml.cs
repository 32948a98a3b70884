/*
 * Sets up a camera reader for two-dimensional codes and, when a QR code arrives in Kehadiran mode,
 * saves attendance through AttendanceService and shows the outcome in lblMesej. The _detected flag
 * stops any further handling once a save returns a model. After that, CodeDetected is raised with
 * the scanned text and that model. The save is awaited before the event is decided, while the
 * message is shown without waiting for it.
 */
using VELRILIO.ObleBex.App.Services;
using VELRILIO.ObleBex.Models;
using Microsoft.Maui.Graphics;
using Plugin.Fingerprint.Abstractions;
using System;
using System.Linq;
using ZXing.Net.Maui;

namespace VELRILIO.ObleBex.App.Views;

public partial class ScannerPage : ContentPage
{
    public event EventHandler<ScannerPageEventArgs> CodeDetected;
    public ScannerPageMode Mode { get; set; }
    /// <summary>
    /// Set once a scan yields an attendance model, after which every later detection is ignored, so
    /// the page reports at most one code.
    /// </summary>
    private bool _detected = false;

    public ScannerPage()
    {
        InitializeComponent();

        cameraBarcodeReaderView.Options = new BarcodeReaderOptions
        {
            Formats = BarcodeFormats.TwoDimensional,
            AutoRotate = true,
            Multiple = false
        };
    }

    private void cameraBarcodeReaderView_BarcodesDetected(object sender, ZXing.Net.Maui.BarcodeDetectionEventArgs e)
    {
        if (_detected == false)
        {
            var qrCode = string.Empty;
            AttendanceModel attendance = null;

            foreach (var result in e.Results)
            {
                qrCode = result.Value;

                // Only the first result is examined: another mode or a non-QR format leaves
                // attendance null, so no event fires and a later frame can still be tried.
                if (Mode != ScannerPageMode.Kehadiran || result.Format != BarcodeFormat.QrCode)
                {
                    break;
                }

                // Blocks until the save completes, so the model is known before choosing whether
                // to raise CodeDetected.
                attendance = Task.Run(async () => await SaveAttendance(qrCode)).Result;

                Task.Run(async () => await ShowMessage(attendance));

                break;
            }

            if (attendance != null)
            {
                _detected = true;
                OnCodeDetected(qrCode, attendance);
            }
        }
    }

    private async Task<AttendanceModel> SaveAttendance(string url)
    {
        var service = new AttendanceService();
        var model = new AttendanceModel();

        Int32 eventId = 0;

        // A value containing "https" is treated as a link whose event id is looked up before
        // saving by id; any other value goes to the service as it is.
        if (url.Contains("https"))
        {
            eventId = await service.GetEventId(url);

            model = await service.SaveAttendance(eventId, App.Model.User.UserId);
        }
        else
        {
            model = await service.SaveAttendance(url, App.Model.User.UserId);
        }

        return model;
    }

    private async Task ShowMessage(AttendanceModel model)
    {
        // A true Result shows success in blue; otherwise the error text shows in red, with a
        // default text when Error is set and ErrorMessage is empty.
        if (model.Result == true)
        {
            await DisplayMessage("Kehadiran Berjaya Direkodkan", false);
        }
        else
        {
            if (model.Error == true)
            {
                if (!string.IsNullOrEmpty(model.ErrorMessage))
                {
                    await DisplayMessage(model.ErrorMessage, true);
                }
                else
                {
                    await DisplayMessage("Kehadiran Tidak Berjaya Direkodkan", true);
                }
            }
            else
            {
                await DisplayMessage(model.ErrorMessage, true);
            }
        }
    }

    private async Task DisplayMessage(string message, Boolean error)
    {
        // ShowMessage is started through Task.Run, off the UI thread, so label changes are posted
        // to the main thread.
        MainThread.BeginInvokeOnMainThread(() =>
        {
            try
            {
                lblMesej.Text = message;

                lblMesej.TextColor = error == true ? Colors.Red : Colors.Blue;
            }
            catch
            {
                // If setting the colour throws, the text is still written.
                lblMesej.Text = message;
            }
        });
    }

    private void OnCodeDetected(string value, AttendanceModel attendance)
    {
        var args = new ScannerPageEventArgs(value, attendance);

        // With no subscribers, nothing is raised.
        CodeDetected?.Invoke(this, args);
    }

    private async void btnBack_Clicked(object sender, EventArgs e)
    {
        await Navigation.PopModalAsync();
    }
}

public enum ScannerPageMode
{
    Kehadiran
}

public class ScannerPageEventArgs : EventArgs
{
    public string Value { get; set; }
    public AttendanceModel Model { get; set; }

    public ScannerPageEventArgs(string value, AttendanceModel model)
    {
        this.Value = value;
        this.Model = model;
    }
}
