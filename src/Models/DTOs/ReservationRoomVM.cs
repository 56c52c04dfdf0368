/*
 * Request body naming a reservation and a room, plus the link ID that an update rewrites.
 */
namespace QLKhachSanAPI.Models.DTOs
{
    public class ReservationRoomVM
    {
        public int IdToUpdate { get; set; }
        public string ReservationID { get; set; } = null!;
        public string RoomID { get; set; } = null!;
    }
}
