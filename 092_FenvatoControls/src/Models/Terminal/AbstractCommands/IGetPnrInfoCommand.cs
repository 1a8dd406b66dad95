namespace Fenvato.Controls.Models.Terminal.AbstractCommands
{
    /// <summary>
    /// A command that shows the passenger data of the booking file.
    /// </summary>
    public interface IGetPnrInfoCommand : ITerminalCommand
    {
    }
}
