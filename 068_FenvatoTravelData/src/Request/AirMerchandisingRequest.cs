/*
 * Bundles the inputs for an air merchandising lookup: the constructor wraps the chosen segments in
 * a new AirItinerary and stores the seat count and passenger list unchanged, while an access
 * context can be attached afterwards through AddAccessContext.
 */
namespace Fenvato.TravelData.Request
{
    using System.Collections.ObjectModel;
    using System.Collections.Generic;
    using Fenvato.TravelData.Domain.Air;
    using Fenvato.TravelData.Domain.Merchandising;
    using Fenvato.TravelData.Helpers;
    using Fenvato.TravelData.SharedServices.Common;

    public class AirMerchandisingRequest : BaseRequest
    {
        public AirMerchandisingRequest(Collection<AirSegment> selectedSegments, int seatCount, List<Person> passengerList)
        {
            this.Itinerary = new AirItinerary(selectedSegments);
            this.passengersRequiringSeats = seatCount;
            // The caller's list is stored by reference, so later additions or removals the caller
            // makes to it also show up in this request.
            this.personCollection = passengerList;
        }
        public AirItinerary Itinerary { get; set; }

        public ReadOnlyCollection<MerchandisingItinerary> Itineraries
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection<MerchandisingItinerary>(ref _underlyingItineraries, ref _readOnlyItineraries);
                return _readOnlyItineraries;
            }
        }
        private ReadOnlyCollection<MerchandisingItinerary> _readOnlyItineraries;
        private List<MerchandisingItinerary> _underlyingItineraries;

       
        public string AccountCode { get; set; }

       
        public int passengersRequiringSeats { get; set; }

      
        public List<Person> personCollection { get; set; }

        /// <summary>
        /// Assigns the AccessContext inherited from BaseRequest, replacing any value set before,
        /// with no null check here.
        /// </summary>
        public void AddAccessContext(AccessContext accessContext)
        {
            this.AccessContext = accessContext;
        }

    }
}
