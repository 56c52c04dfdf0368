/*
 * Checks the SQL that EF Core scripts from this context's migrations for SQL Server, once upward
 * from an empty database and once back down from a named migration to the initial state. The
 * context is given a connection string so the SQL Server provider can build the migrator, and only
 * script text is compared.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using QLKhachSanAPI.Models.DAL;
using Xunit;

namespace QLKhachSanAPI.Tests
{
    public class FixStuffsMigrationTests
    {
        [Fact]
        public void ScriptsUpAndDownForSqlServer()
        {
            var options = new DbContextOptionsBuilder<AppDbContext>().UseSqlServer("Server=localhost;Database=QLKhachSan").Options;
            using var context = new AppDbContext(options);
            var migrator = context.GetService<IMigrator>();

            // With no arguments, GenerateScript covers every migration from an empty database up
            // to the latest.
            var up = migrator.GenerateScript();
            Assert.Contains("ALTER TABLE [Trains] ADD [SoLuongThanhVien] int NOT NULL DEFAULT 0;", up);
            Assert.Contains("CREATE TABLE [OtpCarNoTrans]", up);
            Assert.Contains("ALTER TABLE [OtpMenus] ADD CONSTRAINT [FK_OtpMenus_Trains_TrainId]", up);

            // Scripting from the named migration down to InitialDatabase runs Down steps, so the
            // drops must mirror the creates checked above.
            var down = migrator.GenerateScript("20231025041417_FixStuffs", Migration.InitialDatabase);
            Assert.Contains("DROP TABLE [OtpCarNoTrans];", down);
            Assert.Contains("ALTER TABLE [Trains] DROP COLUMN [SoLuongThanhVien];", down);
        }
    }
}
