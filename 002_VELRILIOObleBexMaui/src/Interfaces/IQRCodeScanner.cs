/*
 * Contract for reading a QR code's text from raw image bytes.
 */
namespace VELRILIO.ObleBex.App.Interfaces
{
    public interface IQRCodeScanner
    {
        string ScanQRImage(byte[] image);
    }
}
