/*
 * Plain data class holding QR code bytes and a Result string.
 */
namespace VELRILIO.ObleBex.Models
{
    public class QRCodeModel
    {
        public byte[] QRCode { get; set; }
        public string Result { get; set; }
    }
}
