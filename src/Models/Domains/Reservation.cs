/*
 * Reservation row keyed by a caller-supplied string ID.
 */
namespace QLKhachSanAPI.Models.Domains
{
    public class Reservation
    {
        public string ID { get; set; } = string.Empty;
    }
}
