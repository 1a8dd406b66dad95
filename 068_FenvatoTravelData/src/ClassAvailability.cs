namespace Fenvato.TravelData
{
    /// <summary>
    /// Availability of a booking class on a flight.
    /// </summary>
    public enum ClassAvailability
    {
        Unknown,
        Available,
        NotAvailable,
        Closed,
        OnRequest,
        Waitlist,
        WaitListed,
        WaitlistClosed,
        Restricted,
        Cancelled,
        NonParticipant
    }
}
