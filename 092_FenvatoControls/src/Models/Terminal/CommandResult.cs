
/*
 * Pairs a command response with an optional message; private setters leave both as the constructor
 * set them, and the message defaults to null when omitted.
 */
namespace Fenvato.Controls.Models.Terminal
{
    /// <summary>
    /// Result of command including response and optional message
    /// </summary>
    public class CommandResult
    {
        #region Construction

        public CommandResult(CommandResponse commandResponse, string message = null)
        {
            CommandResponse = commandResponse;
            Message = message;
        }

        #endregion Construction

        #region Properties

        public CommandResponse CommandResponse { get; private set; }

        public string Message { get; private set; }

        #endregion Properties
    }
}
