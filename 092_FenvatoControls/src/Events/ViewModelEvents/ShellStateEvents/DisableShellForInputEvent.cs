namespace Fenvato.Controls.Events.ViewModelEvents.ShellStateEvents
{
    /// <summary>
    /// Turns the shell's input off or on again; with <see cref="NeedWait"/> the wait cursor is shown.
    /// </summary>
    public class DisableShellForInputEvent : IControlEvent
    {
        public DisableShellForInputEvent(bool disabled, bool needWait)
        {
            Disabled = disabled;
            NeedWait = needWait;
        }

        public bool Disabled { get; }

        public bool NeedWait { get; }
    }
}
