/*
 * Carries a new ad height as a double; it is settable and not an IControlEvent.
 */
namespace Fenvato.Controls.Events.ViewModelEvents
{
    public class AdsSizeChangedEvent
    {
        public AdsSizeChangedEvent(double height)
        {
            Height = height;
        }

        public double Height { get; set; }
    }
}
