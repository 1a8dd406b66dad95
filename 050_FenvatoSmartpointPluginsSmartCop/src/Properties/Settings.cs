/*
 * Every property reads and writes the ApplicationSettingsBase indexer under a key equal to its own
 * name and casts the stored object to the property's type. When no per-user value exists yet, the
 * base converts the DefaultSettingValue text into that type, so "True" becomes a bool and "0" an
 * int. Callers reach the values only through the shared Default instance. The properties fall into
 * general formatting and layout values, time stamp and disclaimer values, and on/off switches for
 * each grid's columns.
 */
namespace Fenvato.Smartpoint.Plugins.SmartCopy.Properties
{
    using System.Configuration;

    /// <summary>
    /// The copy settings the agent keeps (Global Settings tab and the column choices of each
    /// grid), saved per user.
    /// </summary>
    public sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the new instance so that reads and writes from several threads go
        /// through a lock. It is built once, when the type is first used, and every caller then
        /// shares that wrapper.
        /// </summary>
        private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        /// <summary>
        /// The one shared instance. Values set through it stay in memory until Save is called on
        /// it, which ApplicationSettingsBase needs before anything reaches the per-user store.
        /// </summary>
        public static Settings Default
        {
            // Always returns the same wrapped object, never a fresh copy, so a change made by one
            // caller is seen by all others.
            get { return defaultInstance; }
        }

        /// <summary>
        /// The indexer key must match the property name exactly, because ApplicationSettingsBase
        /// looks the setting up by that name. Renaming only one of the two makes the lookup fail at
        /// run time rather than at compile time.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("")]
        public string DateFormatString { get { return (string)this["DateFormatString"]; } set { this["DateFormatString"] = value; } }

        [UserScopedSetting, DefaultSettingValue("")]
        public string TimeFormatString { get { return (string)this["TimeFormatString"]; } set { this["TimeFormatString"] = value; } }

        /// <summary>
        /// Defaults to an empty string, like the date and time format strings above, so any code
        /// reading it must cope with that default.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("")]
        public string NameFormat { get { return (string)this["NameFormat"]; } set { this["NameFormat"] = value; } }

        /// <summary>Gets or sets how a place shows: 0 its name, 1 its code, 2 "Name (Code)".</summary>
        [UserScopedSetting, DefaultSettingValue("0")]
        public int LocationContent { get { return (int)this["LocationContent"]; } set { this["LocationContent"] = value; } }

        /// <summary>
        /// Boolean defaults are written as the text "True" or "False" and converted by the settings
        /// base. The (bool) cast in the getter throws if the stored value has another type.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("True")]
        public bool ShowGridHeader { get { return (bool)this["ShowGridHeader"]; } set { this["ShowGridHeader"] = value; } }

        /// <summary>Gets or sets the table layout of copied HTML: "Layout1" or "Layout2".</summary>
        [UserScopedSetting, DefaultSettingValue("Layout1")]
        public string Layout { get { return (string)this["Layout"]; } set { this["Layout"] = value; } }

        /// <summary>
        /// The header and border colours of both layouts default to empty strings, while only the
        /// alternate row colours carry a hex default.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("")]
        public string Layout1_HeaderColor { get { return (string)this["Layout1_HeaderColor"]; } set { this["Layout1_HeaderColor"] = value; } }

        [UserScopedSetting, DefaultSettingValue("")]
        public string Layout1_BorderColor { get { return (string)this["Layout1_BorderColor"]; } set { this["Layout1_BorderColor"] = value; } }

        /// <summary>
        /// Colours are kept as plain text in "#RRGGBB" form. Nothing here checks that a value
        /// assigned later parses as a colour.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("#EAF3F3")]
        public string Layout1_RowAlternateColour { get { return (string)this["Layout1_RowAlternateColour"]; } set { this["Layout1_RowAlternateColour"] = value; } }

        [UserScopedSetting, DefaultSettingValue("")]
        public string Layout2_HeaderColor { get { return (string)this["Layout2_HeaderColor"]; } set { this["Layout2_HeaderColor"] = value; } }

        [UserScopedSetting, DefaultSettingValue("")]
        public string Layout2_BorderColor { get { return (string)this["Layout2_BorderColor"]; } set { this["Layout2_BorderColor"] = value; } }

        /// <summary>
        /// Layout 2 has its own alternate row colour default, separate from Layout 1's, so changing
        /// one layout's colours leaves the other untouched.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("#FFFFFF")]
        public string Layout2_RowAlternateColour { get { return (string)this["Layout2_RowAlternateColour"]; } set { this["Layout2_RowAlternateColour"] = value; } }

        /// <summary>
        /// Defaults to false. The location and format of the stamp are kept as separate settings
        /// below, whether or not this one is on.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool IncludeTimeStamp { get { return (bool)this["IncludeTimeStamp"]; } set { this["IncludeTimeStamp"] = value; } }

        /// <summary>Gets or sets where the time stamp goes: "top" or "bottom".</summary>
        [UserScopedSetting, DefaultSettingValue("bottom")]
        public string TimeStampLocation { get { return (string)this["TimeStampLocation"]; } set { this["TimeStampLocation"] = value; } }

        /// <summary>
        /// The default is a .NET custom pattern: two-digit day, abbreviated month name, four-digit
        /// year, then 24-hour hour and minute. The month abbreviation depends on the culture used
        /// when formatting.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("dd MMM yyyy HH:mm")]
        public string TimeStampFormat { get { return (string)this["TimeStampFormat"]; } set { this["TimeStampFormat"] = value; } }

        /// <summary>
        /// Free text with an empty default. It is stored as typed, with no length limit or trimming
        /// here.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("")]
        public string Disclaimer { get { return (string)this["Disclaimer"]; } set { this["Disclaimer"] = value; } }

        /// <summary>
        /// Every AirAvail_ switch defaults to true except the two operating-carrier switches, which
        /// default to false.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("True")]
        public bool AirAvail_Origin { get { return (bool)this["AirAvail_Origin"]; } set { this["AirAvail_Origin"] = value; } }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool AirAvail_Destination { get { return (bool)this["AirAvail_Destination"]; } set { this["AirAvail_Destination"] = value; } }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool AirAvail_DepartureDate { get { return (bool)this["AirAvail_DepartureDate"]; } set { this["AirAvail_DepartureDate"] = value; } }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool AirAvail_DepartureTime { get { return (bool)this["AirAvail_DepartureTime"]; } set { this["AirAvail_DepartureTime"] = value; } }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool AirAvail_ArrivalDate { get { return (bool)this["AirAvail_ArrivalDate"]; } set { this["AirAvail_ArrivalDate"] = value; } }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool AirAvail_ArrivalTime { get { return (bool)this["AirAvail_ArrivalTime"]; } set { this["AirAvail_ArrivalTime"] = value; } }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool AirAvail_Carrier { get { return (bool)this["AirAvail_Carrier"]; } set { this["AirAvail_Carrier"] = value; } }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool AirAvail_CarrierCode { get { return (bool)this["AirAvail_CarrierCode"]; } set { this["AirAvail_CarrierCode"] = value; } }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool AirAvail_Flight { get { return (bool)this["AirAvail_Flight"]; } set { this["AirAvail_Flight"] = value; } }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool AirAvail_Eqp { get { return (bool)this["AirAvail_Eqp"]; } set { this["AirAvail_Eqp"] = value; } }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool AirAvail_Connection { get { return (bool)this["AirAvail_Connection"]; } set { this["AirAvail_Connection"] = value; } }

        /// <summary>
        /// Operating carrier name and code are off by default, unlike the marketing carrier name
        /// and code above.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool AirAvail_OperatingCarrier { get { return (bool)this["AirAvail_OperatingCarrier"]; } set { this["AirAvail_OperatingCarrier"] = value; } }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool AirAvail_OperatingCarrierCode { get { return (bool)this["AirAvail_OperatingCarrierCode"]; } set { this["AirAvail_OperatingCarrierCode"] = value; } }

        /// <summary>
        /// Has no grid prefix, unlike the column switches around it, and defaults to false.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool ShowFareBasis { get { return (bool)this["ShowFareBasis"]; } set { this["ShowFareBasis"] = value; } }

        /// <summary>
        /// Hotel name, chain, chain code, rating, distance, minimum and maximum price, and currency
        /// default to true. Address, info and direction default to false.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("True")]
        public bool ShowHotelName { get { return (bool)this["ShowHotelName"]; } set { this["ShowHotelName"] = value; } }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool ShowHotelChain { get { return (bool)this["ShowHotelChain"]; } set { this["ShowHotelChain"] = value; } }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool ShowHotelChainCode { get { return (bool)this["ShowHotelChainCode"]; } set { this["ShowHotelChainCode"] = value; } }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool ShowHotelRating { get { return (bool)this["ShowHotelRating"]; } set { this["ShowHotelRating"] = value; } }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool ShowHotelDistance { get { return (bool)this["ShowHotelDistance"]; } set { this["ShowHotelDistance"] = value; } }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool ShowHotelMinPrice { get { return (bool)this["ShowHotelMinPrice"]; } set { this["ShowHotelMinPrice"] = value; } }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool ShowHotelMaxPrice { get { return (bool)this["ShowHotelMaxPrice"]; } set { this["ShowHotelMaxPrice"] = value; } }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool ShowHotelCurrency { get { return (bool)this["ShowHotelCurrency"]; } set { this["ShowHotelCurrency"] = value; } }

        /// <summary>
        /// The last three hotel switches default to false, unlike the hotel switches above them.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool ShowHotelAddress { get { return (bool)this["ShowHotelAddress"]; } set { this["ShowHotelAddress"] = value; } }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool ShowHotelInfo { get { return (bool)this["ShowHotelInfo"]; } set { this["ShowHotelInfo"] = value; } }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool ShowHotelDirection { get { return (bool)this["ShowHotelDirection"]; } set { this["ShowHotelDirection"] = value; } }

        /// <summary>
        /// PNR_ switches for passengers, flights, fares, hotels, cars and passive segments default
        /// to true.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("True")]
        public bool PNR_ShowPax { get { return (bool)this["PNR_ShowPax"]; } set { this["PNR_ShowPax"] = value; } }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool PNR_ShowFlights { get { return (bool)this["PNR_ShowFlights"]; } set { this["PNR_ShowFlights"] = value; } }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool PNR_ShowFares { get { return (bool)this["PNR_ShowFares"]; } set { this["PNR_ShowFares"] = value; } }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool PNR_ShowHotels { get { return (bool)this["PNR_ShowHotels"]; } set { this["PNR_ShowHotels"] = value; } }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool PNR_ShowCars { get { return (bool)this["PNR_ShowCars"]; } set { this["PNR_ShowCars"] = value; } }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool PNR_ShowPassiveSegments { get { return (bool)this["PNR_ShowPassiveSegments"]; } set { this["PNR_ShowPassiveSegments"] = value; } }

        /// <summary>
        /// Every remark switch, from here through the DR remark, defaults to false.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool PNR_ShowRemarks { get { return (bool)this["PNR_ShowRemarks"]; } set { this["PNR_ShowRemarks"] = value; } }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool PNR_ShowItineraryRemark { get { return (bool)this["PNR_ShowItineraryRemark"]; } set { this["PNR_ShowItineraryRemark"] = value; } }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool PNR_ShowNPRemark { get { return (bool)this["PNR_ShowNPRemark"]; } set { this["PNR_ShowNPRemark"] = value; } }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool PNR_ShowDRRemark { get { return (bool)this["PNR_ShowDRRemark"]; } set { this["PNR_ShowDRRemark"] = value; } }

        /// <summary>
        /// Also defaults to false. Unlike the PNR_Show switches, setting it to true leaves
        /// something out rather than adding it.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool PNR_ExcludeFlownSegment { get { return (bool)this["PNR_ExcludeFlownSegment"]; } set { this["PNR_ExcludeFlownSegment"] = value; } }
    }
}
