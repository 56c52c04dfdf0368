/*
 * Exposes reservation-to-room links over HTTP under api/ReservationRoom by passing each request
 * straight to IReservationRoomService and wrapping its result in 200 OK. Reads return lists of
 * link rows, while create, update and delete-all return the service's bool. Only update translates
 * a failure into another status. The service instance comes from dependency injection and is
 * scoped to the request.
 */
using Microsoft.AspNetCore.Mvc;
using QLKhachSanAPI.Models.DTOs;
using QLKhachSanAPI.Services.Interfaces;
using System;
using System.Threading.Tasks;

namespace QLKhachSanAPI.Controllers
{
    [ApiController]
    [Route("api/[controller]")]
    public class ReservationRoomController : ControllerBase
    {
        /// <summary>
        /// Registered as scoped in Program, so each request gets its own service and database
        /// context.
        /// </summary>
        private readonly IReservationRoomService _reservationRoomService;

        public ReservationRoomController(IReservationRoomService reservationRoomService)
        {
            _reservationRoomService = reservationRoomService;
        }

        [HttpGet]
        public async Task<IActionResult> GetAllAsync()
        {
            return Ok(await _reservationRoomService.GetAllReservationRoomsAsync());
        }

        [HttpGet("reservation/{id}")]
        public async Task<IActionResult> GetByReservationIDAsync(string id)
        {
            return Ok(await _reservationRoomService.GetAllReservationRoomsByReservationID(id));
        }

        [HttpGet("room/{id}")]
        public async Task<IActionResult> GetByRoomIDAsync(string id)
        {
            return Ok(await _reservationRoomService.GetAllReservationRoomsByRoomID(id));
        }

        [HttpPost]
        public async Task<IActionResult> CreateAsync(ReservationRoomVM model)
        {
            // This returns 200 even when the service refuses; the tests show a body of false for a
            // room that does not exist. [ApiController] rejects a body without RoomID with 400
            // before this method runs.
            return Ok(await _reservationRoomService.CreateReservationRoomAsync(model));
        }

        [HttpPut]
        public async Task<IActionResult> UpdateAsync(ReservationRoomVM model)
        {
            // The exact-type filter means subclasses such as DbUpdateException are not caught here
            // and surface as server errors instead of 404.
            try
            {
                return Ok(await _reservationRoomService.UpdateReservationRoomAsync(model));
            }
            // The service throws a plain Exception for an unknown IdToUpdate.
            catch (Exception ex) when (ex.GetType() == typeof(Exception))
            {
                return NotFound(ex.Message);
            }
        }

        [HttpDelete]
        public async Task<IActionResult> DeleteAllAsync()
        {
            // The tests show that only link rows are removed; reservations and rooms stay.
            return Ok(await _reservationRoomService.DeleteAllReservationRoomsAsync());
        }
    }
}
