/*
 * Carries terminal message text with a TagType and a TerminalCustomActionType; all three are
 * get-only and set once, and the text is not checked for null.
 */
using Fenvato.Controls.Enums;

namespace Fenvato.Controls.Events
{
    public class TerminalCustomMessageEvent : IControlEvent
    {
        public TerminalCustomMessageEvent(string textMessage, TagType tagType, TerminalCustomActionType actionType)
        {
            TextMessage = textMessage;
            TagType = tagType;
            ActionType = actionType;
        }

        public string TextMessage { get; }

        public TagType TagType { get; }

        public TerminalCustomActionType ActionType { get; }
    }
}
