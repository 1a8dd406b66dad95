namespace Fenvato.TravelData
{
    /// <summary>
    /// A priced baggage allowance of a service offering (held by <see cref="ServiceOfferingToken"/>);
    /// no member of it is read.
    /// </summary>
    public class BaggageAllowancePrice
    {
    }
}
