namespace Fenvato.TravelData
{
    /// <summary>
    /// A stop of a flight segment on its way (held by <see cref="FlightSegment"/>); no member of
    /// it is read.
    /// </summary>
    public class EnrouteFlightInformation
    {
    }
}
