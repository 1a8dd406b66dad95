namespace Fenvato.Controls.Models.Terminal.AbstractCommands
{
    /// <summary>
    /// A command that shows the itinerary of the booking file.
    /// </summary>
    public interface IGetItineraryInfoCommand : ITerminalCommand
    {
    }
}
