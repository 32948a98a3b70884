/*
 * Plain data class extending BaseModel with an image, its type and URL, Keterangan, MasaAktiviti,
 * and event and venue ids.
 */
namespace VELRILIO.ObleBex.Models
{
    public class VenueModel : BaseModel
    {
        public string Image { get; set; }
        public string ImageType { get; set; }
        public string Keterangan { get; set; }
        public string MasaAktiviti { get; set; }
        public int EventID { get; set; }
        public int VenueId { get; set; }

        public string ImageUrl { get; set; }
    }
}
