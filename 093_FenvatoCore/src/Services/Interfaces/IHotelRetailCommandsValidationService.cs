/*
 * Parses raw command entry text into an IHotelRetailCommand result.
 */
using Fenvato.Core.Interfaces.Models;

namespace Fenvato.Core.Services.Interfaces
{
    public interface IHotelRetailCommandsValidationService
    {
        IHotelRetailCommand ParseCommand(string commandEntry);
    }
}
