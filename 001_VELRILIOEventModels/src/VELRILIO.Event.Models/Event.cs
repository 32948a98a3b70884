/*
 * Plain data class for one event, extending BaseModel with event details, start and end dates, map
 * coordinates kept as strings, and lists of related penceramah, peserta, info, venue and gallery
 * models.
 */
using System;
using System.Collections.Generic;

namespace VELRILIO.ObleBex.Models
{
    public class EventModel : BaseModel
    {
        public string NamaEvent { get; set; }
        public string Lokasi { get; set; }
        public string InfoEvent { get; set; }
        /// <summary>
        /// No constructor fills these lists, so each stays null until set.
        /// </summary>
        public List<PenceramahModel> Penceramah { get; set; }
        public List<PesertaModel> Peserta { get; set; }
        public List<InfoModel> Info { get; set; }
        public List<VenueModel> Venue { get; set; }

        public List<GalleryModel> Gallery { get; set; }
        public string Image { get; set; }
        public string ImageType { get; set; }
        public DateTime TarikhMula { get; set; }
        public DateTime TarikhAkhir { get; set; }
        public string QRCodeSignature { get; set; }
        public int EventTypeId { get; set; }
        public string MapName { get; set; }
        public string MapCountry { get; set; }
        public string Latitude { get; set; }
        public string Longitude { get; set; }
    }
}
