/*
 * Builds the MAUI app around App, registering the Community Toolkit and the ZXing barcode reader
 * before building.
 */
using CommunityToolkit.Maui;
using ZXing.Net.Maui.Controls;

namespace VELRILIO.ObleBex.App;

public static class MauiProgram
{
	public static MauiApp CreateMauiApp()
	{
		var builder = MauiApp.CreateBuilder();
		builder
			.UseMauiApp<App>()
			.UseMauiCommunityToolkit()
			.UseBarcodeReader();

		return builder.Build();
	}
}
