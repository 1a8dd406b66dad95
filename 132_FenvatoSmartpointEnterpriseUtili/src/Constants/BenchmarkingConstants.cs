/*
 * Defines upper-case string keys for benchmarking rules on air, hotel and car rental as
 * compile-time constants. They are grouped on an abstract class, so the class itself cannot be
 * instantiated and the values are read through the type name.
 */
namespace Fenvato.Smartpoint.Enterprise.Utilities.Constants
{
    public abstract class BenchmarkingConstants
    {
        //Business Rules.
        public const string AccountCodes = "ACCOUNT CODES";
        /// <summary>
        /// Each ONLY key is its base key plus the word ONLY, so a StartsWith test against the base
        /// text also matches the ONLY variant; compare whole strings to tell them apart.
        /// </summary>
        public const string AccountCodesOnly = "ACCOUNT CODES ONLY";
        public const string AgencyPrivate = "AGENCY PRIVATE";
        public const string AgencyPrivateOnly = "AGENCY PRIVATE ONLY";
        public const string AirlinePrivate = "AIRLINE PRIVATE";
        public const string AirlinePrivateOnly = "AIRLINE PRIVATE ONLY";
        public const string AmountTolerance = "AMOUNT TOLERANCE";
        public const string Cabin = "CABIN";
        public const string DiscountType = "DISCOUNT TYPE";
        public const string DiscountRate = "DISCOUNT RATE";
        public const string DirectTolerance = "DIRECT TOLERANCE";
        public const string Double = "DOUBLE";
        public const string FareType = "FARE TYPE";
        public const string TaxExempt = "TAX EXEMPT";
        public const string IncludeExclude = "INCLUDE/EXCLUDE";
        public const string Interline = "INTERLINE";
        public const string NoAdvancePurchase = "NO ADVANCE PURCHASE";
        public const string NoCabinDowngrade = "NO CABIN DOWNGRADE";
        public const string NoMaximumStay = "NO MAXIMUM STAY";
        public const string NoMinimumStay = "NO MINIMUM STAY";
        public const string NoMultiAirportConnections = "NO MULTI AIRPORT CONNECTIONS";
        public const string NonStopDirect = "NON-STOP DIRECT";
        public const string Net = "NET";
        public const string Penalty = "PENALTY";
        public const string PricePoint = "PRICE POINT";
        public const string PublishedFare = "PUBLISHED FARE";
        public const string Online = "ONLINE";
        public const string ReduceFlightTimes = "REDUCE FLIGHT TIMES";
        public const string ReduceOvernights = "REDUCE OVERNIGHTS";
        public const string Single = "SINGLE";
        /// <summary>
        /// SINGLE VIA and DOUBLE VIA begin with SINGLE and DOUBLE, so the same prefix overlap
        /// applies here as with the ONLY keys.
        /// </summary>
        public const string SingleVia = "SINGLE VIA";
        public const string DoubleVia = "DOUBLE VIA";
        public const string StopDirect = "STOP DIRECT";
        public const string TimeOfDay = "TIME OF DAY";
        /// <summary>
        /// The field name is singular but the value is plural, OVERRIDE ACCOUNT CODES; text
        /// matching must use the value.
        /// </summary>
        public const string OverrideAccountCode = "OVERRIDE ACCOUNT CODES";
        public const string DefaultAccountCodes = "DEFAULT ACCOUNT CODES";
        public const string TimeWindowTolerance = "TIME WINDOW TOLERANCE";
        public const string TimeWindowWebservice = "TIME WINDOW WEBSERVICE";
        /// <summary>
        /// These four values are written without spaces, unlike the spaced rule names above.
        /// </summary>
        public const string IsPenaltyEnabled = "ISPENALTYENABLED";
        public const string IsCheckedReduceFlight = "ISCHECKEDREDUCEFLIGHT";
        public const string IsCheckedReduceOvernights = "ISCHECKEDREDUCEOVERNIGHTS";
        public const string IsAccountCode = "ISACCOUNTCODE";

        //CarRentalRules
        public const string ColumnPicker = "COLUMN PICKER";

        //HotelRules
        public const string IA = "IA";
        /// <summary>
        /// These short hotel keys are kept as given, each value being the same as its field name.
        /// </summary>
        public const string DP = "DP";
        public const string DA = "DA";
        public const string DAT = "DAT";
        public const string IP = "IP";
        public const string ChainCode = "CHAIN CODE";
        public const string HotelName = "HOTEL NAME";
        public const string NTMRating = "NTM RATING";
        public const string AAARating = "AAA RATING";
        /// <summary>
        /// The value spells ACCES with one S, so lookups should go through this constant rather
        /// than retyped text.
        /// </summary>
        public const string NegotiatedRateAccesCodes = "NEGOTIATED RATE ACCES CODES";
        public const string RateCategories = "RATE CATEGORIES";
        public const string FrequentFlyerNumber = "FREQUENT FLYER NUMBER";
        public const string Supplier = "SUPPLIER";

        //CarRentalRules
        public const string CarType = "CAR TYPE";
        /// <summary>
        /// The value spells out CORPORATE DISCOUNT in full while the field name is shortened.
        /// </summary>
        public const string DefaultCorpDisc = "DEFAULT CORPORATE DISCOUNT";
        public const string AlternateCorpDisc = "ALTERNATE CORPORATE DISCOUNT";

        /// <summary>
        /// Its value, FROM PREVIOUS REQUEST, does not echo its field name, unlike most keys here.
        /// </summary>
        public const string IsUsePenaltyModifiersFromRequest = "FROM PREVIOUS REQUEST";
    }
}
