namespace Fenvato.TravelData.Domain.Enumerations
{
    /// <summary>
    /// Traveler is 0 and is the default for an unset address type.
    /// </summary>
    public enum EmailAddressType
    {
        Traveler,

        Additional,

        MessageToTraveler,

        /// <summary>No address type given.</summary>
        None,

        /// <summary>An e-mail address.</summary>
        Mail,

        /// <summary>A mobile number for text messages.</summary>
        Sms
    }
}
