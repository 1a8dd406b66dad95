namespace Fenvato.Controls.Models.Terminal.AbstractCommands
{
    /// <summary>
    /// Indicate that RCP should select hotel when showing a hotel from BF
    /// </summary>
    public interface IHotelSelectTerminalCommand
    {
        /// <summary>
        /// Read-only; the command decides whether the hotel is selected.
        /// </summary>
        bool NeedSelectHotel { get; }
    }
}
