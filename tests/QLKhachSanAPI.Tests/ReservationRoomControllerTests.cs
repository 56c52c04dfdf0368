/*
 * Runs the whole API in memory through WebApplicationFactory, pointing Program at SQLite so it
 * creates the schema itself. Tests seed and inspect rows through separate scoped contexts from the
 * factory's services and drive the endpoints over HTTP. Each outcome is checked both in the
 * response and in the stored rows.
 */
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using QLKhachSanAPI.Models.DAL;
using QLKhachSanAPI.Models.Domains;
using QLKhachSanAPI.Models.DTOs;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;
using Xunit;

namespace QLKhachSanAPI.Tests
{
    // Each test runs the program on its own SQLite file, holding reservations R1, R2 and rooms 101, 102.
    public class ReservationRoomControllerTests : IDisposable
    {
        private const string Url = "api/ReservationRoom";
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets a fresh file name.
        /// </summary>
        private readonly string _dbPath = Path.Combine(Path.GetTempPath(), $"qlkhachsan-{Guid.NewGuid()}.db");
        private readonly WebApplicationFactory<Program> _factory;
        private readonly HttpClient _client;

        public ReservationRoomControllerTests()
        {
            // The setting reaches configuration before Program reads it, so both the provider
            // choice and the EnsureCreated check take the SQLite path.
            _factory = new WebApplicationFactory<Program>()
                .WithWebHostBuilder(builder => builder.UseSetting("ConnectionStrings:Sqlite", $"Data Source={_dbPath}"));
            // Creating the client starts the host and so creates the schema, which must exist
            // before seeding on the next line.
            _client = _factory.CreateClient();
            AddToDatabase(new Reservation { ID = "R1" }, new Reservation { ID = "R2" }, new Room { ID = "101" }, new Room { ID = "102" });
        }

        public void Dispose()
        {
            _client.Dispose();
            _factory.Dispose();
            // Microsoft.Data.Sqlite pools connections that can keep the file open; clearing the
            // pools first lets File.Delete remove it.
            SqliteConnection.ClearAllPools();
            File.Delete(_dbPath);
        }

        private void AddToDatabase(params object[] entities)
        {
            // A separate scope gives a context that shares no tracked entities with the request
            // contexts. AddRange routes each object to its table by runtime type.
            using var scope = _factory.Services.CreateScope();
            var context = scope.ServiceProvider.GetRequiredService<AppDbContext>();
            context.AddRange(entities);
            context.SaveChanges();
        }

        private List<ReservationRoom> LinksInDatabase()
        {
            using var scope = _factory.Services.CreateScope();
            // A fresh, untracked read shows what the API committed. Ordering by key lets the
            // update tests take index 0 as the lowest-keyed link.
            return scope.ServiceProvider.GetRequiredService<AppDbContext>().ReservationRooms.AsNoTracking().OrderBy(l => l.ID).ToList();
        }

        private void AddThreeLinks()
        {
            // R1 holds two rooms and room 101 holds two reservations, so each filtered GET must
            // drop exactly one of the three rows.
            AddToDatabase(
                new ReservationRoom { ReservationID = "R1", RoomID = "101" },
                new ReservationRoom { ReservationID = "R1", RoomID = "102" },
                new ReservationRoom { ReservationID = "R2", RoomID = "101" });
        }

        private async Task<List<(string, string)>> GetLinksAsync(string url)
        {
            var links = await _client.GetFromJsonAsync<List<ReservationRoom>>(url);
            // Reducing rows to tuples compares only the pairs, in the order the API returned them,
            // ignoring generated keys.
            return links!.Select(l => (l.ReservationID, l.RoomID)).ToList();
        }

        [Fact]
        public async Task GetAllListsEveryLink()
        {
            AddThreeLinks();

            Assert.Equal(new[] { ("R1", "101"), ("R1", "102"), ("R2", "101") }, await GetLinksAsync(Url));
        }

        [Fact]
        public async Task GetByReservationListsOnlyThatReservationsLinks()
        {
            AddThreeLinks();

            Assert.Equal(new[] { ("R1", "101"), ("R1", "102") }, await GetLinksAsync($"{Url}/reservation/R1"));
        }

        [Fact]
        public async Task GetByRoomListsOnlyThatRoomsLinks()
        {
            AddThreeLinks();

            Assert.Equal(new[] { ("R1", "101"), ("R2", "101") }, await GetLinksAsync($"{Url}/room/101"));
        }

        [Fact]
        public async Task CreateStoresTheLink()
        {
            // No links are seeded here, so Assert.Single below proves exactly one row was written.
            var response = await _client.PostAsJsonAsync(Url, new ReservationRoomVM { ReservationID = "R2", RoomID = "102" });

            Assert.True(await response.Content.ReadFromJsonAsync<bool>());
            var link = Assert.Single(LinksInDatabase());
            Assert.Equal(("R2", "102"), (link.ReservationID, link.RoomID));
        }

        [Fact]
        public async Task CreateRefusesUnknownRoomAndMissingRoomID()
        {
            // Room 999 is not seeded. The API still answers 200 and signals the refusal only
            // through a false body.
            var unknownRoom = await _client.PostAsJsonAsync(Url, new ReservationRoomVM { ReservationID = "R1", RoomID = "999" });
            Assert.False(await unknownRoom.Content.ReadFromJsonAsync<bool>());

            // The anonymous body leaves out RoomID entirely, so the request fails model validation
            // with 400.
            var missingRoomID = await _client.PostAsJsonAsync(Url, new { ReservationID = "R1" });
            Assert.Equal(HttpStatusCode.BadRequest, missingRoomID.StatusCode);

            // Neither refused request wrote a row.
            Assert.Empty(LinksInDatabase());
        }

        [Fact]
        public async Task UpdateChangesTheLink()
        {
            AddThreeLinks();
            // The test reads the generated key back instead of assuming a value such as 1.
            var id = LinksInDatabase()[0].ID;

            // PUT carries no id in the route; the row to change is chosen by IdToUpdate in the
            // body.
            var response = await _client.PutAsJsonAsync(Url, new ReservationRoomVM { IdToUpdate = id, ReservationID = "R2", RoomID = "102" });

            Assert.True(await response.Content.ReadFromJsonAsync<bool>());
            var link = LinksInDatabase().Single(l => l.ID == id);
            Assert.Equal(("R2", "102"), (link.ReservationID, link.RoomID));
        }

        [Fact]
        public async Task UpdateRefusesUnknownReservationAndUnknownLink()
        {
            AddThreeLinks();
            var id = LinksInDatabase()[0].ID;

            // R9 is not seeded, so the answer is false. The row keeps its original pair R1 and
            // 101, showing nothing was saved.
            var unknownReservation = await _client.PutAsJsonAsync(Url, new ReservationRoomVM { IdToUpdate = id, ReservationID = "R9", RoomID = "102" });
            Assert.False(await unknownReservation.Content.ReadFromJsonAsync<bool>());
            var link = LinksInDatabase().Single(l => l.ID == id);
            Assert.Equal(("R1", "101"), (link.ReservationID, link.RoomID));

            // Key 999 matches no row, so the controller turns the service's plain Exception into
            // 404 with the message as the body.
            var unknownLink = await _client.PutAsJsonAsync(Url, new ReservationRoomVM { IdToUpdate = 999, ReservationID = "R1", RoomID = "101" });
            Assert.Equal(HttpStatusCode.NotFound, unknownLink.StatusCode);
            Assert.Equal("Reservation Room not found", await unknownLink.Content.ReadAsStringAsync());
        }

        [Fact]
        public async Task DeleteAllRemovesEveryLinkButNoReservationOrRoom()
        {
            AddThreeLinks();

            var response = await _client.DeleteAsync(Url);

            Assert.True(await response.Content.ReadFromJsonAsync<bool>());
            Assert.Empty(LinksInDatabase());
            // Deleting links must leave the two seeded reservations and two seeded rooms in place.
            using var scope = _factory.Services.CreateScope();
            var context = scope.ServiceProvider.GetRequiredService<AppDbContext>();
            Assert.Equal(2, context.Reservations.Count());
            Assert.Equal(2, context.Rooms.Count());
        }
    }
}
