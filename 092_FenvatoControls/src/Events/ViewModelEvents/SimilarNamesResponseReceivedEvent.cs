/*
 * Carries the location string of a similar-names response; the property stays publicly settable.
 */
namespace Fenvato.Controls.Events.ViewModelEvents
{
    public class SimilarNamesResponseReceivedEvent
    {
        public SimilarNamesResponseReceivedEvent(string locationString)
        {
            LocationString = locationString;
        }

        public string LocationString { get; set; }
    }
}
