namespace Fenvato.TravelData.ShoppingBroker.DataAccessInterfaces
{
    /// <summary>
    /// One page of results of a schedule query (IAirSchedule).
    /// </summary>
    public class PageResult<T>
    {
    }

    /// <summary>
    /// A flight of the schedule data.
    /// </summary>
    public class AirSchedule
    {
    }

    /// <summary>
    /// The criteria of a direct-connect carrier summary.
    /// </summary>
    public class DirectConnectCriteria
    {
    }

    /// <summary>
    /// The criteria of a schedule flight search.
    /// </summary>
    public class FlightSearchCriteria
    {
    }
}
