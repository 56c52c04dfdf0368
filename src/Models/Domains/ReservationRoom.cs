/*
 * Link row pairing a reservation ID with a room ID under an integer key.
 */
namespace QLKhachSanAPI.Models.Domains
{
    public class ReservationRoom
    {
        public int ID { get; set; }
        public string ReservationID { get; set; } = string.Empty;
        public string RoomID { get; set; } = string.Empty;
    }
}
