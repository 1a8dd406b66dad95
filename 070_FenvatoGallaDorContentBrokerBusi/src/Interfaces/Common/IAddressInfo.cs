namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Common
{
    /// <summary>
    /// Postal address fields; the limits in the notes below are not enforced here.
    /// </summary>
    public interface IAddressInfo
    {
        /// <summary>
        /// POBOX
        /// </summary>
        string PO_Box { get; set; }

        /// <summary>
        /// ADDRESSLINE (max 70)
        /// </summary>
        string AddressLine { get; set; }

        /// <summary>
        /// CITY
        /// </summary>
        string CityName { get; set; }

        /// <summary>
        /// CP
        /// </summary>
        string PostalCode { get; set; }

        /// <summary>
        /// STATE_PROVINCE (max 2) Ej: Barcelona, Madrid, Valencia
        /// </summary>
        string StateCode { get; set; }

        /// <summary>
        /// Country code (ISO country code)
        /// </summary>
        string CountryCode { get; set; }

        /// <summary>
        /// True when at least one field is filled.
        /// </summary>
        bool HasValues();
    }
}
