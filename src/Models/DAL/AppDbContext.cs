/*
 * EF Core context with three tables. By convention, each entity's ID property becomes its primary
 * key.
 */
using Microsoft.EntityFrameworkCore;
using QLKhachSanAPI.Models.Domains;

namespace QLKhachSanAPI.Models.DAL
{
    public class AppDbContext : DbContext
    {
        public AppDbContext(DbContextOptions<AppDbContext> options) : base(options)
        {
        }

        public DbSet<Reservation> Reservations { get; set; }
        public DbSet<Room> Rooms { get; set; }
        public DbSet<ReservationRoom> ReservationRooms { get; set; }
    }
}
