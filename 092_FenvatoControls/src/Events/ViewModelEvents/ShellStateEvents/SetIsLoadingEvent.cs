namespace Fenvato.Controls.Events.ViewModelEvents.ShellStateEvents
{
    /// <summary>
    /// Tells the screens that loading has started or ended.
    /// </summary>
    public class SetIsLoadingEvent : IControlEvent
    {
        public SetIsLoadingEvent(bool isLoading)
        {
            IsLoading = isLoading;
        }

        public bool IsLoading { get; }
    }
}
