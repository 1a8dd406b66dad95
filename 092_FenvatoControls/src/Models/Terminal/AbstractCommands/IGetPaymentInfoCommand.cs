namespace Fenvato.Controls.Models.Terminal.AbstractCommands
{
    /// <summary>
    /// A command that shows the form of payment of the booking file.
    /// </summary>
    public interface IGetPaymentInfoCommand : ITerminalCommand
    {
    }
}
