/*
 * Screens whose access can be set, most mapped by a Description attribute to a short code of two
 * to six letters. Every code is distinct, so a code identifies one member. Values run 0 to 44
 * without gaps, and members sharing a prefix such as SMARTSHOP_ or NHRail_ sit together in the
 * numbering.
 */
using System.ComponentModel;

namespace Fenvato.Smartpoint.Enterprise.Utilities.Enums.Security
{
    public enum eScreenAccess
    {
        /// <summary>
        /// Unknown is 0, the default value, and has no Description, so it has no short code.
        /// </summary>
        Unknown = 0,

        [Description("CA")]
        Flows = 1,
        [Description("PC")]
        PccSearch = 2,
        [Description("BC")]
        BarConfiguration = 3,
        [Description("PA")]
        ParConfiguration = 4,
        [Description("GV")]
        GlobalValues = 5,
        [Description("CD")]
        CompanyDetails = 6,
        [Description("PM")]
        ProfileMove = 7,
        [Description("AF")]
        Benchmarking = 8,
        [Description("FQ")]
        TicketModifiers = 9,
        [Description("DW")]
        MenuBuilder = 10,
        [Description("SV")]
        SessionVariables = 11,
        [Description("SF")]
        Smartpanel = 12,
        [Description("CO")]
        ConfigureActivities = 13,
        [Description("RE")]
        HostResponseException = 14,
        [Description("BE")]
        HostEntryBlocker = 15,
        [Description("CS")]
        CodeSnippets = 16,
        [Description("OC")]
        OrderCriteriaForRules = 17,
        /// <summary>
        /// PTC is one of the three-letter codes; code length varies from two to six, so a lookup
        /// cannot assume two characters.
        /// </summary>
        [Description("PTC")]
        PassengerTypeCodes = 18,
        [Description("VE")]
        Vendors = 19,
        [Description("ZO")]
        Zones = 20,
        [Description("IC")]
        IATACodes = 21,
        [Description("SM")]
        SoftwareModules = 22,
        /// <summary>
        /// Prefix casing differs here (Smartfee_ versus SMARTFEE_ below); keep names exactly as
        /// they are, since Enum.Parse and ToString are case-sensitive by default.
        /// </summary>
        [Description("SFAC")]
        Smartfee_ACTIVATIONS = 23,
        [Description("SFP")]
        SMARTFEE_PNRMarking = 24,
        [Description("SFR")]
        SMARTFEE_Rules = 25,
        [Description("SFTX")]
        SMARTFEE_Taxes = 26,
        [Description("SSR")]
        SMARTSHOP_Rules = 27,
        [Description("HAP")]
        SMARTSHOP_HostAccessProfiles = 28,
        [Description("PCC")]
        SMARTSHOP_PseudoCityCodes = 29,
        [Description("NHCC")]
        NONHOSTCONTENT_NonhostContentCarriers = 30,
        [Description("NHCP")]
        NONHOSTCONTENT_NonhostContentProviders = 31,
        [Description("NHCB")]
        NONHOSTCONTENT_NonhostContentBookings = 32,
        [Description("NHRAC")]
        NHRail_ACTIVATIONS = 33,
        [Description("NHRCFG")]
        NHRail_CONFIGURATIONS = 34,
        [Description("NHRSAF")]
        NHRail_SELL_ASSISTANT_FIELDS = 35,
        [Description("ASST")]
        AS_SYSTABLES = 36,
        [Description("ASU")]
        AS_USERS = 37,
        [Description("ASC")]
        AS_CUSTOMERS = 38,
        [Description("ASA")]
        AS_ACTIVATIONS = 39,
        [Description("ASH")]
        AS_HISTORY = 40,
        /// <summary>
        /// Settings through Admin, values 41 to 44, carry no Description, so reading the attribute
        /// on them yields nothing and they have no short code.
        /// </summary>
        Settings = 41,
        Tenant = 42,
        Restore = 43,
        Admin = 44
    }
}
