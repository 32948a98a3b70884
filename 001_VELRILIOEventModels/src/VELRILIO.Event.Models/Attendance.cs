/*
 * Plain data class extending BaseModel with an event id, user id, signature, a Result flag and a
 * Wakil string.
 */
namespace VELRILIO.ObleBex.Models
{
    public class AttendanceModel : BaseModel
    {
        public int EventId { get; set; }
        public string UserId { get; set; }
        public string Signature { get; set; }
        public bool Result { get; set; }
        public string Wakil { get; set; }

    }
}
