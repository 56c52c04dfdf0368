/*
 * Configures and starts the API. It registers the database context, the unit of work and the
 * service, all as scoped, then maps the attribute-routed controllers. The presence of a Sqlite
 * connection string switches both the database provider and schema creation at startup. The public
 * partial Program declaration lets tests name this entry point for WebApplicationFactory.
 */
using Microsoft.EntityFrameworkCore;
using QLKhachSanAPI.DataAccess;
using QLKhachSanAPI.Models.DAL;
using QLKhachSanAPI.Services.Implements;
using QLKhachSanAPI.Services.Interfaces;

var builder = WebApplication.CreateBuilder(args);

// SQLite stands in for SQL Server where a "Sqlite" connection string is configured.
builder.Services.AddDbContext<AppDbContext>(options =>
{
    var sqlite = builder.Configuration.GetConnectionString("Sqlite");
    if (sqlite != null)
    {
        options.UseSqlite(sqlite);
    }
    else
    {
        options.UseSqlServer(builder.Configuration.GetConnectionString("DefaultConnection"));
    }
});
builder.Services.AddScoped<IUnitOfWork, UnitOfWork>();
builder.Services.AddScoped<IReservationRoomService, ReservationRoomService>();
builder.Services.AddControllers();

var app = builder.Build();

// EnsureCreated builds tables straight from the model and does not apply migrations. The context
// is scoped, so a temporary scope resolves it and disposes it before the app runs.
if (app.Configuration.GetConnectionString("Sqlite") != null)
{
    using var scope = app.Services.CreateScope();
    scope.ServiceProvider.GetRequiredService<AppDbContext>().Database.EnsureCreated();
}

app.MapControllers();
app.Run();

public partial class Program { }
