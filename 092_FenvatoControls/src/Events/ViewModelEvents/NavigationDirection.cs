/*
 * Paging moves sent through view-model events: PageNext, PagePrevious or PageHome.
 */
namespace Fenvato.Controls.Events.ViewModelEvents
{
    public enum NavigationDirection
    {
        PageNext,
        PagePrevious,
        PageHome
    }
}
