/*
 * Carries one terminal error message string, stored as given and fixed after construction.
 */
namespace Fenvato.Controls.Events
{
    public class TerminalErrorMessageEvent : IControlEvent
    {
        public TerminalErrorMessageEvent(string errorMessage)
        {
            ErrorMessage = errorMessage;
        }

        public string ErrorMessage { get; }
    }
}
