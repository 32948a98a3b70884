/*
 * Plain data class extending BaseModel with Email, Jawatan, JawatanProgram, Bahagian, NoTel and
 * Organisasi strings plus event and image ids and an image URL.
 */
namespace VELRILIO.ObleBex.Models
{
    public class PesertaModel : BaseModel
    {
        public string Email { get; set; }
        public string Jawatan { get; set; }
        public string JawatanProgram { get; set; }
        public string Bahagian { get; set; }
        public string NoTel { get; set; }
        public int EventID { get; set; }
        public int ImageId { get; set; }
        public string ImageUrl { get; set; }
        public string Organisasi { get; set; }
    }
}
