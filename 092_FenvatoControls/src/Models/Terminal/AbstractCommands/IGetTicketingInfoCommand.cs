namespace Fenvato.Controls.Models.Terminal.AbstractCommands
{
    /// <summary>
    /// A command that shows the ticketing arrangement of the booking file.
    /// </summary>
    public interface IGetTicketingInfoCommand : ITerminalCommand
    {
    }
}
