/*
 * Plain data class for one gallery image, extending BaseModel with image data and type, caption,
 * ids, record date, size, orientation and image and thumbnail URLs.
 */
using System;

namespace VELRILIO.ObleBex.Models
{
    public class GalleryModel:BaseModel
    {
        public string GalleryImage{ get; set; }
        public string ImageType { get; set; }
        public string Caption { get; set; }
        public int EventID { get; set; }
        public int ImageId { get; set; }
        public DateTime TarikhRekod { get; set; }
        public int Height { get; set; }
        public int Width { get; set; }
        public string  Orientation { get; set; }
        public string ImageUrl { get; set; }
        public string  ThumbnailUrl { get; set; }

    }
}
