using Fenvato.Controls.Enums;

namespace Fenvato.Controls.Events
{
    /// <summary>
    /// Signals a custom terminal action as an IControlEvent, identified only by its
    /// TerminalCustomActionType, which is fixed at construction.
    /// </summary>
    public class TerminalCustomActionEvent : IControlEvent
    {
        public TerminalCustomActionEvent(TerminalCustomActionType actionType)
        {
            ActionType = actionType;
        }

        public TerminalCustomActionType ActionType { get; }
    }
}
