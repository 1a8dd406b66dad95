/*
 * Reports either the travel screen preference type and search type a search used, or an error
 * message, as an IControlEvent. Each constructor fills only its own side and leaves the other
 * properties null.
 */
using Fenvato.Core.Domain;

using TravelscreenPreferencesType = Fenvato.Core.Domain.TravelScreenPreferencesType;

namespace Fenvato.Controls.Events
{
    public class TravelscreenPreferencesUsageNotification : IControlEvent
    {
        public TravelscreenPreferencesUsageNotification(TravelscreenPreferencesType? usedTscType, SearchTypes? searchType)
        {
            UsedTravelScreenPreferenceType = usedTscType;
            SearchType = searchType;
        }

        public TravelscreenPreferencesUsageNotification(string errorMessage)
        {
            ErrorMessage = errorMessage;
        }

        public TravelscreenPreferencesType? UsedTravelScreenPreferenceType { get; private set; }
        public SearchTypes? SearchType { get; private set; }
        public string ErrorMessage { get; private set; }
    }
}
