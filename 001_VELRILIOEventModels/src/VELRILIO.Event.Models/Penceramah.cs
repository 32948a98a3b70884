/*
 * Plain data class extending BaseModel with NamaPenceramah and other penceramah text fields, plus
 * event, image and agenda ids and an image URL.
 */
namespace VELRILIO.ObleBex.Models
{
    public class PenceramahModel : BaseModel
    {
        public string NamaPenceramah { get; set; }
        public string JabatanPenceramah { get; set; }
        public string BiodataPenceramah { get; set; }
        public string EmelPenceramah { get; set; }
        public string NoTelPenceramah { get; set; }
        public int EventID { get; set; }
        public int ImageId { get; set; }
        public string ImageUrl { get; set; }
        public int AgendaId { get; set; }
    }
}
