/*
 * Plain data class pairing plain and cipher text with an Encrypt flag.
 */
namespace VELRILIO.ObleBex.Models
{
    public class CryptoModel
    {
        public string PlainText { get; set; }
        public string CipherText { get; set; }
        public bool Encrypt { get; set; }
    }
}
