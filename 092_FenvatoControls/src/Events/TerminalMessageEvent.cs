/*
 * Carries a terminal message string and, optionally, its TerminalMessageType.
 */
using Fenvato.Controls.Enums;

namespace Fenvato.Controls.Events
{
    public class TerminalMessageEvent : IControlEvent
    {
        /// <summary>
        /// MessageType keeps the enum's default zero value when this constructor is used.
        /// </summary>
        public TerminalMessageEvent(string message)
        {
            Message = message;
        }

        public TerminalMessageEvent(string message, TerminalMessageType messageType)
        {
            Message = message;
            MessageType = messageType;
        }

        public string Message { get; }

        public TerminalMessageType MessageType { get; }
    }
}
