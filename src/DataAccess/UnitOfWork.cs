/*
 * Builds the three repositories over a single AppDbContext, so they share one change tracker.
 * SaveEntitiesAsync then commits whatever any of them staged.
 */
using QLKhachSanAPI.Models.DAL;
using QLKhachSanAPI.Models.Domains;
using System.Threading.Tasks;

namespace QLKhachSanAPI.DataAccess
{
    public class UnitOfWork : IUnitOfWork
    {
        private readonly AppDbContext _context;

        public UnitOfWork(AppDbContext context)
        {
            _context = context;
            // The repositories are built once here and reused for the lifetime of the unit of
            // work, which is one request scope.
            ReservationRepository = new GenericRepository<Reservation>(context.Reservations);
            RoomRepository = new GenericRepository<Room>(context.Rooms);
            ReservationRoomRepository = new GenericRepository<ReservationRoom>(context.ReservationRooms);
        }

        public IGenericRepository<Reservation> ReservationRepository { get; }
        public IGenericRepository<Room> RoomRepository { get; }
        public IGenericRepository<ReservationRoom> ReservationRoomRepository { get; }

        public async Task SaveEntitiesAsync()
        {
            // SaveChangesAsync writes all pending inserts, updates and deletes in one transaction
            // by default.
            await _context.SaveChangesAsync();
        }
    }
}
