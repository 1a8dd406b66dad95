/*
 * Passes air availability searches, and follow-up requests keyed by a more-flights token, to the
 * communication factory of the current terminal control's connection, and returns the factory's
 * response as is.
 */
using Fenvato.TravelData;
using Fenvato.TravelData.Factory;
using Fenvato.TravelData.Search;
using Fenvato.DesktopHelper;
using Fenvato.Smartpoint;


namespace Fenvato.Smartpoint.Plugins.AirAvailability
{
    class AirSearcher
    {
        public virtual AirAvailabilityResponse GetAvailability(AirAvailabilitySearch search)
        {
            // Looked up on every call rather than kept, so each search uses whichever terminal
            // control is current at that moment.
            CommunicationFactory factory = App.UIHelper.CurrentTEControl.Connection.CommunicationFactory;
            return factory.GetAvailability(search);
        }

        internal AirAvailabilityResponse GetAdditionalAvailability(string MoreFlightsToken)
        {
            CommunicationFactory factory = App.UIHelper.CurrentTEControl.Connection.CommunicationFactory;
            return factory.GetAdditionalAvailability(MoreFlightsToken);
        }
    }
}
