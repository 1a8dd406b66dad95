namespace Fenvato.Hcp.ApiClientEnhanced.Models
{
    /// <summary>
    /// The technology of a phone entry, as its PhoneTechType code.
    /// </summary>
    public enum PhoneTechType
    {
        Voice = 1,
        Fax = 3
    }

    /// <summary>
    /// Where a phone entry rings, as its PhoneLocationType code. Unspecified stands for a missing or
    /// non-numeric code.
    /// </summary>
    public enum PhoneLocationType
    {
        Unspecified = 0,
        Business = 1,
        Business2 = 2,
        Business3 = 3,
        Home = 4,
        Alternate = 5
    }
}
