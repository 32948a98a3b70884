/*
 * Lists the attachments of the currently selected event and lets the user open or save one. Each
 * time the page appears it reloads the list, but only when the selected event differs from the one
 * last loaded, which is tracked in _currentEventId. Tapping an item on Android fetches a download
 * link and hands it to the system launcher. On other platforms it fetches the file bytes and saves
 * them through the file saver once storage-write permission is granted.
 */
using CommunityToolkit.Maui.Alerts;
using CommunityToolkit.Maui.Core;
using CommunityToolkit.Maui.Storage;
using VELRILIO.ObleBex.App.Services;
using VELRILIO;
using VELRILIO.ObleBex.Models;
using Microsoft.Maui.ApplicationModel;

namespace VELRILIO.ObleBex.App.Views;


public partial class DokumenListPage : ContentPage
{
	/// <summary>
	/// Id of the event whose attachments were last loaded; it starts at 0, so the first appearance
	/// with a selected event whose Id isn't 0 triggers a load.
	/// </summary>
	private int _currentEventId;

	public DokumenListPage()
	{
		InitializeComponent();
		this.Appearing += DokumenListPage_Appearing;
	}

	private void DokumenListPage_Appearing(object? sender, EventArgs e)
	{
		if (App.SelectedEvent != null && App.SelectedEvent.Id != _currentEventId)
		{
			// Reset items source to ensure template is reloaded if necessary
			allDownload.ItemsSource = null;
			LoadDownload();
		}
	}

	protected override bool OnBackButtonPressed()
	{
		// Returning true marks the back press as handled, so it doesn't navigate back from this
		// page.
		return true;
	}

	public async void LoadDownload()
	{
		ShowProgress(true);

		if (App.SelectedEvent != null)
		{
			// Recorded before the await, so appearing again while loading won't start another load
			// for the same event.
			_currentEventId = App.SelectedEvent.Id;
			AttachmentService asvc = new AttachmentService();

			List<AttachmentModel>? allDownloadAttachments = await asvc.GetList(App.SelectedEvent);

			// On null the list stays empty, because the appearing handler cleared it before
			// calling here.
			if (allDownloadAttachments != null)
			{
				allDownload.ItemsSource = allDownloadAttachments;
			}
		}

		ShowProgress(false);
	}
	async void allDownload_ItemTapped(object? sender, ItemTappedEventArgs e)
	{
		if (e.Item != null)
		{
			AttachmentModel att = (AttachmentModel)e.Item;
			if (DeviceInfo.Platform == DevicePlatform.Android)
			{
				AttachmentService asvc = new();
				string sasURL = await asvc.GetDownloadUrl(att.AttachmentId);
				// Only a non-empty link containing "https:" is opened; anything else shows the
				// no-access alert.
				if (!string.IsNullOrEmpty(sasURL) && sasURL.Contains("https:"))
				{
					await Launcher.OpenAsync(sasURL);
				}
				else
				{
					await DisplayAlert("Makluman", "Tiada Kebenaran Capaian Dokumen.", "OK");

				}
			}
			else
			{

				// Passing default means the save and its toasts can't be cancelled.
				await SaveFile(att.AttachmentId, att.FileName, default);
			}
		}
	}
	private void ShowProgress(bool show)
	{
		indicator.IsRunning = show;
		indicator.IsVisible = show;
		indicator.IsEnabled = show;
	}
	async Task SaveFile(int Id, string filename, CancellationToken cancellationToken)
	{
		AttachmentService asvc = new AttachmentService();
		byte[] theAttachment = await asvc.GetAttachment(Id);

		if (theAttachment != null)
		{
			PermissionStatus status = await Permissions.CheckStatusAsync<Permissions.StorageWrite>();

			// Permission is requested only when it isn't already granted.
			if (status != PermissionStatus.Granted)
			{
				status = await Permissions.RequestAsync<Permissions.StorageWrite>();
			}

			if (status == PermissionStatus.Granted)
			{
				using var stream = new MemoryStream(theAttachment);

				var fileSaverResult = await FileSaver.SaveAsync(filename, stream, cancellationToken);
				if (fileSaverResult.IsSuccessful)
				{
					await Toast.Make("Lampiran berjaya disimpan di : " + fileSaverResult.FilePath, ToastDuration.Short).Show(cancellationToken);
				}
				else
				{
					await Toast.Make("Lampiran tidak berjaya disimpan dengan ralat berikut: " + fileSaverResult.Exception.Message, ToastDuration.Short).Show(cancellationToken);
				}
			}
			else
			{
				await DisplayAlert("Permission Denied", "Storage access is required to save the file.", "OK");
			}
		}
		else
		{
			await Toast.Make("Lampiran tidak berjaya dimuat turun.", ToastDuration.Short).Show(cancellationToken);

		}



	}
	public async void OpenUrlButton_Clicked(System.Object sender, System.EventArgs e)
	{
		await Launcher.OpenAsync("https://portal.taxevent.example");
	}
}
