namespace Fenvato.TravelData.Domain.Enumerations
{
    /// <summary>
    /// Traveler is 0 and is the default for an unset address type.
    /// </summary>
    public enum EmailAddressType
    {
        Traveler,

        Additional,

        MessageToTraveler
    }
}
