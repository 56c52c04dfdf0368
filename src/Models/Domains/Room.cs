/*
 * Room row keyed by a caller-supplied string ID.
 */
namespace QLKhachSanAPI.Models.Domains
{
    public class Room
    {
        public string ID { get; set; } = string.Empty;
    }
}
