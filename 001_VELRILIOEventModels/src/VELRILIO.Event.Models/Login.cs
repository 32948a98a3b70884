/*
 * Plain data class extending BaseModel with a password, signature, a User and lists of events,
 * penceramah, peserta, venue, gallery and info.
 */
using System.Collections.Generic;

namespace VELRILIO.ObleBex.Models
{
    public class LoginModel: BaseModel
    {
        public string Password { get; set; }
        public string Signature { get; set; }
        public List<EventModel> Events { get; set; }
        public List<PenceramahModel> Penceramah { get; set; }
        public List<PesertaModel> Peserta { get; set; }
        /// <summary>
        /// Urusetia reuses PesertaModel, so it holds the same fields as Peserta.
        /// </summary>
        public List<PesertaModel> Urusetia { get; set; }
        public List<VenueModel> Venue { get; set; }
        public List<GalleryModel> Gallery { get; set; }
        public List<InfoModel> Info { get; set; }

        public UserModel User { get; set; }
    }
}
