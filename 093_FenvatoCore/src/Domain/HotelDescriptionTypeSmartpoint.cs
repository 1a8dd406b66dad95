using System.ComponentModel;

namespace Fenvato.Core.Domain
{
    /// <summary>
    /// Hotel description type for SP, triplet is empty
    /// </summary>
    public enum HotelDescriptionTypeSmartpoint
    {
        /// <summary>
        /// Booking guidelines
        /// </summary>
        [Description("BOOKING GUIDELINES")]
        BOOK,
        /// <summary>
        /// Cancelled policy
        /// </summary>
        [Description("CANCELLATION POLICY")]
        CANC,
        /// <summary>
        /// Commission
        /// </summary>
        [Description("COMMISSION")]
        COMM,
        /// <summary>
        /// Contact
        /// </summary>
        [Description("CONTACTS")]
        CONT,
        /// <summary>
        /// Corporate rates
        /// </summary>
        [Description("CORPORATE RATES")]
        CORP,
        /// <summary>
        /// Credit cards
        /// </summary>
        [Description("CREDIT CARD POLICIES")]
        CRED,
        /// <summary>
        /// Directions
        /// </summary>
        [Description("DIRECTIONS TO HOTEL")]
        DIRS,
        /// <summary>
        /// Deposit
        /// </summary>
        [Description("DEPOSIT POLICY")]
        DPST,
        /// <summary>
        /// Facilities
        /// </summary>
        [Description("FACILITIES")]
        FACI,
        /// <summary>
        /// Family plan
        /// </summary>
        [Description("FAMILY PLAN")]
        FAMI,
        /// <summary>
        /// Ferquent traveler
        /// </summary>
        [Description("FREQUENT TRAVELER")]
        FREQ,
        /// <summary>
        /// Group
        /// </summary>
        [Description("GROUP INFO")]
        GRPS,
        /// <summary>
        /// Guarantee
        /// </summary>
        [Description("GUARANTEE POLICY")]
        GUAR,
        /// <summary>
        /// Customer service
        /// </summary>
        [Description("CUSTOMER SERVICE")]
        HELP,
        /// <summary>
        /// Index
        /// </summary>
        [Description("INDEX")]
        INDX,
        /// <summary>
        /// Location
        /// </summary>
        [Description("HOTEL LOCATION")]
        LOCA,
        /// <summary>
        /// Meal plans
        /// </summary>
        [Description("MEAL PLANS AVAILABLE")]
        MEAL,
        /// <summary>
        /// Description
        /// </summary>
        [Description("HOTEL DESCRIPTION")]
        DESC,
        /// <summary>
        /// Other
        /// </summary>
        [Description("OTHER")]
        OTHR,
        /// <summary>
        /// Promotional
        /// </summary>
        [Description("PROMOTIONAL INFO")]
        PROM,
        /// <summary>
        /// Recreation
        /// </summary>
        [Description("RECREATION")]
        RECR,
        /// <summary>
        /// Room/unit types
        /// </summary>
        [Description("ROOM / UNIT TYPES")]
        ROOM,
        /// <summary>
        /// Services available
        /// </summary>
        [Description("SERVICES AVAILABLE")]
        SERV,
        /// <summary>
        /// Tax information
        /// </summary>
        [Description("TAX INFORMATION")]
        TAXS,
        /// <summary>
        /// Transportation
        /// </summary>
        [Description("AREA TRANSPORTATION")]
        TRAN,
        /// <summary>
        /// Travel info
        /// </summary>
        [Description("TRAVEL INDUSTRY INFO")]
        TRVL,
        /// <summary>
        /// Multi-level rates
        /// </summary>
        [Description("MULTILEVEL RATES")]
        MULT
    }
}
