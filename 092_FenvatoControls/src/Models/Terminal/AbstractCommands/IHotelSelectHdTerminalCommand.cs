namespace Fenvato.Controls.Models.Terminal.AbstractCommands
{
    /// <summary>
    /// The hotel description command, which selects its hotel like the other hotel selection commands.
    /// </summary>
    public interface IHotelSelectHdTerminalCommand : IHotelSelectTerminalCommand
    {
    }
}
