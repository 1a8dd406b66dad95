namespace Fenvato.Controls.Models.Terminal.AbstractCommands
{
    /// <summary>
    /// A command that shows the membership data of the booking file.
    /// </summary>
    public interface IGetMPInfoCommand : ITerminalCommand
    {
    }
}
