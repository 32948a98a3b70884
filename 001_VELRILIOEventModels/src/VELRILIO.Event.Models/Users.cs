/*
 * Plain data class for one user, extending BaseModel with a string UserId beside the inherited int
 * Id, plus Email, Role, Senioriti, an image id and other text fields.
 */
namespace VELRILIO.ObleBex.Models
{
    public class UserModel : BaseModel
    {
        public string UserId { get; set; }
        public string Email { get; set; }
        public string Jawatan { get; set; }
        public string Gred { get; set; }
        public int Senioriti { get; set; }
        public string Cawangan { get; set; }
        public string Bahagian { get; set; }
        public string NoTel { get; set; }
        public int ImageId { get; set; }
        public string Role { get; set; }
        public string Organisasi { get; set; }
        public string DescriptionPeserta { get; set; }
    }
}
