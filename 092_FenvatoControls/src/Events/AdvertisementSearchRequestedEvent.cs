/*
 * Carries a property id, chain code and location as an IControlEvent payload.
 */
namespace Fenvato.Controls.Events
{
    /// <summary>
    /// Advertisement event used for server ads
    /// </summary>
    public class AdvertisementSearchRequestedEvent : IControlEvent
    {
        /// <summary>
        /// The three strings are stored as given, with no null check, and their private setters
        /// keep them fixed once built.
        /// </summary>
        public AdvertisementSearchRequestedEvent(string propertyId, string chainCode, string location)
        {
            PropertyId = propertyId;
            ChainCode = chainCode;
            Location = location;
        }

        public string PropertyId { get; private set; }

        public string ChainCode { get; private set; }
        public string Location { get; private set; }
    }
}
