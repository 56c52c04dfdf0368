/*
 * Operations behind the reservation-room controller. Reads return link rows. The tests show create
 * and update returning false for an unknown room or reservation and changing nothing, and update
 * throwing for an unknown link ID.
 */
using QLKhachSanAPI.Models.Domains;
using QLKhachSanAPI.Models.DTOs;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace QLKhachSanAPI.Services.Interfaces
{
    public interface IReservationRoomService
    {
        Task<bool> CreateReservationRoomAsync(ReservationRoomVM model);
        Task<bool> DeleteAllReservationRoomsAsync();
        Task<List<ReservationRoom>> GetAllReservationRoomsAsync();
        Task<List<ReservationRoom>> GetAllReservationRoomsByReservationID(string ID);
        Task<List<ReservationRoom>> GetAllReservationRoomsByRoomID(string ID);
        Task<bool> UpdateReservationRoomAsync(ReservationRoomVM model);
    }
}
