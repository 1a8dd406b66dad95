namespace Fenvato.GallaDor.Framework.Interfaces
{
    /// <summary>
    /// Shows a short alert (a title and a message) over the current terminal.
    /// </summary>
    public interface ITerminalPopupAlertService
    {
        /// <summary>Shows the alert for <paramref name="seconds"/> seconds.</summary>
        void ShowPopup(string title, string message, int seconds);
    }
}
