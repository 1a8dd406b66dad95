/*
 * Holds the initial, current and persistent application state, with save calls for the main
 * window, rooms-and-more view, help document and persistent state.
 */
using Fenvato.Core.Domain;

namespace Fenvato.Core.Services.Interfaces
{
    public interface IHotelRetailStateService
    {
        HotelRetailState InitialState { get; }

        HotelRetailState CurrentState { get; }

        HotelRetailPersistentState PersistentState { get; }

        void SaveMainWindowCurrentState();

        void SaveRoomsAndMoreCurrentState();

        void SaveHelpDocumentCurrentState();

        void SavePersistentState();
    }
}
