using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace QLKhachSanAPI.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(Models.DAL.AppDbContext))]
    [Migration("20231025041417_FixStuffs")]
    public partial class FixStuffs : Migration
    {

    }
}
