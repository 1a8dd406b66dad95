namespace Fenvato.Smartpoint.Controls
{
    /// <summary>
    /// Shows the program's message boxes (<see cref="MessageBoxService"/>).
    /// </summary>
    public interface IMessageBoxService
    {
    }
}
