namespace Fenvato.Controls.Models.Terminal.AbstractCommands
{
    /// <summary>
    /// A command that selects a rate line.
    /// </summary>
    public interface IRateSelectTerminalCommand : ITerminalCommand
    {
    }
}
