/*
 * Plain data class extending BaseModel with an event id and jenis, nama, alamat and notel strings.
 */
namespace VELRILIO.ObleBex.Models
{
    public class InfoModel:BaseModel
    {
        public int EventID { get; set; }
        public string jenis { get; set; }
        public string nama { get; set; }
        public string alamat { get; set; }
        public string notel { get; set; }

    }
}
