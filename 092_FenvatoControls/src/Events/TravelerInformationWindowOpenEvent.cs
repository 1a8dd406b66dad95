/*
 * Requests opening the traveler information window; ResetActiveCommand defaults to true.
 */
namespace Fenvato.Controls.Events
{
    public class TravelerInformationWindowOpenEvent : IControlEvent
    {
        public bool ResetActiveCommand { get; set; } = true;
    }
}
