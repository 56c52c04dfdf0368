/*
 * Manages the link records that tie a reservation to a room through a shared unit of work holding
 * the reservation, room and link repositories. Create and update look up the reservation and the
 * room by the IDs in the view model and write only when both are found, returning false otherwise.
 * Repository calls only stage changes, and each write method ends with one SaveEntitiesAsync call
 * that commits them together.
 */
using QLKhachSanAPI.DataAccess;
using QLKhachSanAPI.Models.Domains;
using QLKhachSanAPI.Models.DTOs;
using QLKhachSanAPI.Services.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace QLKhachSanAPI.Services.Implements
{
    public class ReservationRoomService : IReservationRoomService
    {
        /// <summary>
        /// Shared by every method; changes staged through its repositories reach storage only when
        /// SaveEntitiesAsync runs.
        /// </summary>
        private readonly IUnitOfWork _unitOfWork;

        public ReservationRoomService(IUnitOfWork unitOfWork)
        {
            _unitOfWork = unitOfWork;
        }

        public async Task<bool> CreateReservationRoomAsync(ReservationRoomVM model)
        {
            // Both lookups finish before any insert; if either returns null, the method returns
            // false and nothing is staged.
            var existedReservation = await _unitOfWork.ReservationRepository.GetSingleAsync(model.ReservationID);
            var existedRoom = await _unitOfWork.RoomRepository.GetSingleAsync(model.RoomID);

            if (existedReservation != null && existedRoom != null)
            {
                var rsRoom = new ReservationRoom
                {
                    ReservationID = model.ReservationID,
                    RoomID = model.RoomID
                };

                await _unitOfWork.ReservationRoomRepository.InsertAsync(rsRoom);

                // Without this save the new link would stay staged only.
                await _unitOfWork.SaveEntitiesAsync();

                return true;
            }

            return false;
        }

        public async Task<bool> DeleteAllReservationRoomsAsync()
        {
            // Loads every link first, then stages one delete per ID; an empty list still reaches
            // the save and returns true.
            var rsrooms = await GetAllReservationRoomsAsync();

            foreach (var rsroom in rsrooms)
            {
                await _unitOfWork.ReservationRoomRepository.DeleteAsync(rsroom.ID);
            }

            // One save commits all the staged deletes together.
            await _unitOfWork.SaveEntitiesAsync();

            return true;
        }

        public async Task<List<ReservationRoom>> GetAllReservationRoomsAsync()
        {
            return await _unitOfWork.ReservationRoomRepository.GetAsync();
        }

        public async Task<List<ReservationRoom>> GetAllReservationRoomsByReservationID(string ID)
        {
            return await _unitOfWork.ReservationRoomRepository.GetAsync(d => d.ReservationID == ID);
        }

        public async Task<List<ReservationRoom>> GetAllReservationRoomsByRoomID(string ID)
        {
            return await _unitOfWork.ReservationRoomRepository.GetAsync(d => d.RoomID == ID);
        }

        public async Task<bool> UpdateReservationRoomAsync(ReservationRoomVM model)
        {
            // A missing link throws here, while a missing reservation or room below returns false
            // instead, so callers must handle both outcomes.
            var existedRsRoom = await _unitOfWork.ReservationRoomRepository.GetSingleAsync(model.IdToUpdate);
            if (existedRsRoom == null)
            {
                throw new System.Exception("Reservation Room not found");
            }

            var existedReservation = await _unitOfWork.ReservationRepository.GetSingleAsync(model.ReservationID);
            var existedRoom = await _unitOfWork.RoomRepository.GetSingleAsync(model.RoomID);

            if (existedReservation != null && existedRoom != null)
            {
                existedRsRoom.ReservationID = model.ReservationID;
                existedRsRoom.RoomID = model.RoomID;

                // Marks the already-loaded entity, with both IDs replaced, as changed before the
                // single save.
                _unitOfWork.ReservationRoomRepository.Update(existedRsRoom);

                await _unitOfWork.SaveEntitiesAsync();
                return true;
            }

            return false;
        }
    }
}
