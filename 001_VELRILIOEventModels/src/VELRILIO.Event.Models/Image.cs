/*
 * Plain data class holding raw image bytes with their content type and id.
 */
namespace VELRILIO.ObleBex.Models
{
    public class ImageModel
    {
        public int Id { get; set; }
        public string ContentType { get; set; }
        public byte[] Image { get; set; }
    }
}
