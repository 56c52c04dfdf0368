/*
 * Groups the three repositories with one save call, so staged changes to reservations, rooms and
 * links commit together.
 */
using QLKhachSanAPI.Models.Domains;
using System.Threading.Tasks;

namespace QLKhachSanAPI.DataAccess
{
    public interface IUnitOfWork
    {
        IGenericRepository<Reservation> ReservationRepository { get; }
        IGenericRepository<Room> RoomRepository { get; }
        IGenericRepository<ReservationRoom> ReservationRoomRepository { get; }
        Task SaveEntitiesAsync();
    }
}
