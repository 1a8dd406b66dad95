#region

using System;
using Fenvato.TravelData.ShoppingBroker.Models;
using Fenvato.Smartpoint.Enterprise.Utilities;

#endregion

namespace Fenvato.TravelData.ShoppingBroker.DataAccessInterfaces
{
    /// <summary>
    /// All business logic realted to Schuedule data like Flight search and DCC summary
    /// </summary>
    public interface IAirSchedule
    {
        /// <summary>
        /// Searches for Information related to the Direct connect carrier.
        /// </summary>
        /// <param name="oSearchCriteria">object that contains all search criteria params</param>
        /// <returns></returns>
        PageResult<AirSchedule> DirectConnectCarrierSummary(DirectConnectCriteria oSearchCriteria);
        /// <summary>
        /// Gets the Result of the Flight search based on the provided search criteria
        /// </summary>
        /// <param name="oSearchCriteria">object that contains all search criteria params</param>
        /// <returns></returns>
        PageResult<AirSchedule> FlightSearch(FlightSearchCriteria oSearchCriteria);
        /// <summary>
        /// Gets the Result of the Flight search
        /// </summary>
        /// <param name="TripId">based on trip id that contains all search criteria params</param>
        /// <returns></returns>
        PageResult<AirSchedule> FlightList(Guid TripId);
    }
}
