namespace Fenvato.TravelData
{
    /// <summary>
    /// Kind of a booking file phone; PhoneTypeConverter maps them to host codes.
    /// </summary>
    public enum PhoneType
    {
        Other,
        Agency,
        Business,
        Residence,
        Mobile,
        Fax,
        Hotel,
        Email,
        NoContact,
        CorporateAccount
    }
}
