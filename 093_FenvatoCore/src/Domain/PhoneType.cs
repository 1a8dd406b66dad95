using System.ComponentModel;

namespace Fenvato.Core.Domain
{
    /// <summary>
    /// Phone types.
    /// </summary>
    public enum PhoneType
    {
        /// <summary>
        /// Unknown phone
        /// </summary>
        [Description("")]
        Undefined,

        /// <summary>
        /// Hotel Phone
        /// </summary>
        [Description("Phone")]
        Phone,

        /// <summary>
        /// Hotel Reservations phone
        /// </summary>
        [Description("Reservations")]
        Reservations,

        /// <summary>
        /// Sales phone
        /// </summary>
        [Description("Sales")]
        Sales,

        /// <summary>
        /// Other phones
        /// </summary>
        [Description("Other phone")]
        OtherPhone,

        /// <summary>
        /// Hotel Fax phone
        /// </summary>
        [Description("Fax")]
        Fax,

        /// <summary>
        /// Hotel Reservations fax
        /// </summary>
        [Description("Reservations fax")]
        ReservationsFax,

        /// <summary>
        /// Hotel sales fax
        /// </summary>
        [Description("Sales fax")]
        SalesFax,
        
        /// <summary>
        /// Other fax phone
        /// </summary>
        [Description("Other fax")]
        OtherFax,

        [Description("Home phone")]
        HomePhone,

        [Description("Alternate phone")]
        AlternatePhone,

        [Description("Home fax")]
        HomeFax,

        [Description("Alternate fax")]
        AlternateFax,

        // The phone codes of the hotel property descriptions, as the details screen ranks them.
        [Description("HOT")]
        HOT,

        [Description("URL")]
        URL,

        [Description("BOO")]
        BOO,

        [Description("FAX")]
        FAX,

        [Description("IN")]
        IN,

        [Description("OUT")]
        OUT,

        [Description("TEL")]
        TEL,

        [Description("Local in room")]
        LocalInRoom,

        [Description("Unknown")]
        Unknown
    }
}
