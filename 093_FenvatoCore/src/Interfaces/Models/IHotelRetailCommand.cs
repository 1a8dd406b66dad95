/*
 * Result of checking command text: whether it is a hotel retail command at all, whether it is
 * valid and whether it succeeded, plus its type, state, modifiers and message. ValidateCommand
 * maps command text to another IHotelRetailCommand carrying these results.
 */
using System.Collections.Generic;
using Fenvato.Core.Domain.HotelRetailCommands;

namespace Fenvato.Core.Interfaces.Models
{
    public interface IHotelRetailCommand
    {
        bool IsHotelRetailCommand { get; }

        bool IsValidCommand { get; }

        bool IsSuccess { get; }

        string Command { get; }

        HotelRetailCommandType CommandType { get; }

        HotelRetailCommandState State { get; }

        bool HasModifiers { get; }

        IReadOnlyCollection<HotelRetailCommandModifier> Modifiers { get; }

        string Message { get; }

        IHotelRetailCommand ValidateCommand(string command);
    }
}
