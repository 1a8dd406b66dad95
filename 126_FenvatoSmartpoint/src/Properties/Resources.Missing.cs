// Strings the code reads from this resource class that its designer file does not list;
// each is looked up by its own name in the same resource set.
namespace Fenvato.Smartpoint.Properties
{
    public partial class Resources
    {
        /// <summary>
        /// Exposes read-only static strings, each returned by a getter that looks up the resource
        /// stored under a key spelled exactly like its property name. Every getter passes the
        /// class's resourceCulture to the shared ResourceManager, so all entries follow one culture
        /// setting and one fallback chain. Nothing is stored here: each read repeats the lookup,
        /// and a change to resourceCulture affects the next read of every property. A key absent
        /// from every culture in the chain gives null rather than an exception.
        /// </summary>
        public static string APPSETTINGS_ADDWINDOW_WINDOWNAME_NEW => ResourceManager.GetString("APPSETTINGS_ADDWINDOW_WINDOWNAME_NEW", resourceCulture);

        /// <summary>
        /// Only the quoted key links a getter to its stored entry, and the property name plays no
        /// part at run time. Renaming the property alone keeps it working. Editing the quoted key
        /// without a matching resource entry makes the getter return null.
        /// </summary>
        public static string ASK_FOR_ALL_CONTENT_SYMBOL => ResourceManager.GetString("ASK_FOR_ALL_CONTENT_SYMBOL", resourceCulture);

        /// <summary>
        /// Each BUTTON_CONTENT_ getter in this alphabetical run is an independent lookup. Adding
        /// one means adding both the getter and a resource entry with the identical key.
        /// </summary>
        public static string BUTTON_CONTENT_ALL => ResourceManager.GetString("BUTTON_CONTENT_ALL", resourceCulture);

        public static string BUTTON_CONTENT_CLIENTFILEREF => ResourceManager.GetString("BUTTON_CONTENT_CLIENTFILEREF", resourceCulture);

        public static string BUTTON_CONTENT_CUSTOMCHECKRULE => ResourceManager.GetString("BUTTON_CONTENT_CUSTOMCHECKRULE", resourceCulture);

        public static string BUTTON_CONTENT_CUSTOMERID => ResourceManager.GetString("BUTTON_CONTENT_CUSTOMERID", resourceCulture);

        public static string BUTTON_CONTENT_EMAILADDRESS => ResourceManager.GetString("BUTTON_CONTENT_EMAILADDRESS", resourceCulture);

        public static string BUTTON_CONTENT_FILEDFARES => ResourceManager.GetString("BUTTON_CONTENT_FILEDFARES", resourceCulture);

        public static string BUTTON_CONTENT_FORMOFPAYMENTS => ResourceManager.GetString("BUTTON_CONTENT_FORMOFPAYMENTS", resourceCulture);

        public static string BUTTON_CONTENT_INVOICEREMARKS => ResourceManager.GetString("BUTTON_CONTENT_INVOICEREMARKS", resourceCulture);

        public static string BUTTON_CONTENT_ITINERARYREMARKS => ResourceManager.GetString("BUTTON_CONTENT_ITINERARYREMARKS", resourceCulture);

        public static string BUTTON_CONTENT_MEMBERSHIPS => ResourceManager.GetString("BUTTON_CONTENT_MEMBERSHIPS", resourceCulture);

        public static string BUTTON_CONTENT_MISCELLANEOUSCHARGES => ResourceManager.GetString("BUTTON_CONTENT_MISCELLANEOUSCHARGES", resourceCulture);

        public static string BUTTON_CONTENT_NOTEPADREMARKS => ResourceManager.GetString("BUTTON_CONTENT_NOTEPADREMARKS", resourceCulture);

        public static string BUTTON_CONTENT_PHONE => ResourceManager.GetString("BUTTON_CONTENT_PHONE", resourceCulture);

        public static string BUTTON_CONTENT_REMARKS => ResourceManager.GetString("BUTTON_CONTENT_REMARKS", resourceCulture);

        public static string BUTTON_CONTENT_SEATDATA => ResourceManager.GetString("BUTTON_CONTENT_SEATDATA", resourceCulture);

        public static string BUTTON_CONTENT_TICKETING => ResourceManager.GetString("BUTTON_CONTENT_TICKETING", resourceCulture);

        public static string BUTTON_CONTENT_TINREMARKS => ResourceManager.GetString("BUTTON_CONTENT_TINREMARKS", resourceCulture);

        public static string BUTTON_CONTENT_VENDORLOC => ResourceManager.GetString("BUTTON_CONTENT_VENDORLOC", resourceCulture);

        /// <summary>
        /// With the default ResourceManager settings, key lookup is case-sensitive. This key and
        /// the CONNECTION_ keys after it must match the stored entries letter for letter,
        /// underscores included.
        /// </summary>
        public static string CONNECTION_GARRINO_LEGACY => ResourceManager.GetString("CONNECTION_GARRINO_LEGACY", resourceCulture);

        public static string CONNECTION_GD_GARRINO_COMMAND => ResourceManager.GetString("CONNECTION_GD_GARRINO_COMMAND", resourceCulture);

        public static string CONNECTION_GD_GDS_COMMAND => ResourceManager.GetString("CONNECTION_GD_GDS_COMMAND", resourceCulture);

        public static string CONNECTION_STRUCTURED_TOOLS_MENU_ITEM => ResourceManager.GetString("CONNECTION_STRUCTURED_TOOLS_MENU_ITEM", resourceCulture);

        public static string CONNECTION_TCPIP_WINDOW_RESOURCEFILENAME => ResourceManager.GetString("CONNECTION_TCPIP_WINDOW_RESOURCEFILENAME", resourceCulture);

        public static string CONNECTION_TEMPLATE_ID_GD => ResourceManager.GetString("CONNECTION_TEMPLATE_ID_GD", resourceCulture);

        /// <summary>
        /// Each call returns the text for the culture in force at that moment. A caller that keeps
        /// the returned string still holds the old culture's text after resourceCulture changes.
        /// </summary>
        public static string CRYPTIC_PLUGIN_CALL => ResourceManager.GetString("CRYPTIC_PLUGIN_CALL", resourceCulture);

        /// <summary>
        /// CommandForElsavan and CommandForWorldSpan, like the DigitHost pair further down, use
        /// mixed-case keys. These are distinct from any all-capitals spelling, so each must be
        /// stored exactly as written.
        /// </summary>
        public static string CommandForElsavan => ResourceManager.GetString("CommandForElsavan", resourceCulture);

        public static string CommandForWorldSpan => ResourceManager.GetString("CommandForWorldSpan", resourceCulture);

        /// <summary>
        /// The getter returns the stored text as is, with no string.Format applied, so any
        /// placeholders in it stay for the caller to fill.
        /// </summary>
        public static string Connection_XmlFile_Dont_Exists => ResourceManager.GetString("Connection_XmlFile_Dont_Exists", resourceCulture);

        /// <summary>
        /// If the entry stored under a key is not a string, ResourceManager.GetString throws
        /// InvalidOperationException instead of returning it. Every entry read through these
        /// getters therefore has to be stored as a string.
        /// </summary>
        public static string DAT32COM_ERROR_LOGMESSAGE => ResourceManager.GetString("DAT32COM_ERROR_LOGMESSAGE", resourceCulture);

        public static string DISABLED_SEATGURU => ResourceManager.GetString("DISABLED_SEATGURU", resourceCulture);

        public static string DigitHostForElsavan => ResourceManager.GetString("DigitHostForElsavan", resourceCulture);

        public static string DigitHostForWorldSpan => ResourceManager.GetString("DigitHostForWorldSpan", resourceCulture);

        /// <summary>
        /// ENABLED_SEATGURU and DISABLED_SEATGURU are two separate entries, and nothing here ties
        /// one to the other. Each must exist in the resources on its own.
        /// </summary>
        public static string ENABLED_SEATGURU => ResourceManager.GetString("ENABLED_SEATGURU", resourceCulture);

        public static string FILE_CONNECTION_FILE_NAME => ResourceManager.GetString("FILE_CONNECTION_FILE_NAME", resourceCulture);

        /// <summary>
        /// The FORMAT_ getters through FORMAT_WITH_SLASH return their entries verbatim, with no
        /// trimming or padding. Leading or trailing spaces stored in an entry survive into the
        /// result.
        /// </summary>
        public static string FORMAT_ADDITIONAL_PASSENGERS => ResourceManager.GetString("FORMAT_ADDITIONAL_PASSENGERS", resourceCulture);

        public static string FORMAT_FOR => ResourceManager.GetString("FORMAT_FOR", resourceCulture);

        public static string FORMAT_GROUPQUANTITY => ResourceManager.GetString("FORMAT_GROUPQUANTITY", resourceCulture);

        public static string FORMAT_NAMELINE_WITHCARACTER => ResourceManager.GetString("FORMAT_NAMELINE_WITHCARACTER", resourceCulture);

        public static string FORMAT_SLASH => ResourceManager.GetString("FORMAT_SLASH", resourceCulture);

        public static string FORMAT_SLASHDOT => ResourceManager.GetString("FORMAT_SLASHDOT", resourceCulture);

        public static string FORMAT_SLASHDOTBLANKSPACE => ResourceManager.GetString("FORMAT_SLASHDOTBLANKSPACE", resourceCulture);

        public static string FORMAT_WITH_ASTERISK => ResourceManager.GetString("FORMAT_WITH_ASTERISK", resourceCulture);

        public static string FORMAT_WITH_BLANK_SPACE => ResourceManager.GetString("FORMAT_WITH_BLANK_SPACE", resourceCulture);

        public static string FORMAT_WITH_DOT => ResourceManager.GetString("FORMAT_WITH_DOT", resourceCulture);

        public static string FORMAT_WITH_SLASH => ResourceManager.GetString("FORMAT_WITH_SLASH", resourceCulture);

        public static string GARRINO_FACTORY_NAME => ResourceManager.GetString("GARRINO_FACTORY_NAME", resourceCulture);

        /// <summary>
        /// GARRINO_Id ends in lower-case letters, unlike SPRF_GARRINO_ID further down. Because
        /// lookup is case-sensitive, the two names refer to separate entries.
        /// </summary>
        public static string GARRINO_Id => ResourceManager.GetString("GARRINO_Id", resourceCulture);

        public static string GARRINO_SettingsAppKey => ResourceManager.GetString("GARRINO_SettingsAppKey", resourceCulture);

        public static string GARRINO_XML_CONNECTION_ATTRIBUTES_CDSVIP => ResourceManager.GetString("GARRINO_XML_CONNECTION_ATTRIBUTES_CDSVIP", resourceCulture);

        public static string GARRINO_XML_CONNECTION_ATTRIBUTES_SIDID => ResourceManager.GetString("GARRINO_XML_CONNECTION_ATTRIBUTES_SIDID", resourceCulture);

        /// <summary>
        /// The four GD_LOADING_CONNECTION_ getters keep no cache of their own. ResourceManager
        /// keeps loaded resource sets per culture, so repeated reads do not reload the resources.
        /// </summary>
        public static string GD_LOADING_CONNECTION_COMPLETE => ResourceManager.GetString("GD_LOADING_CONNECTION_COMPLETE", resourceCulture);

        public static string GD_LOADING_CONNECTION_LEGACY => ResourceManager.GetString("GD_LOADING_CONNECTION_LEGACY", resourceCulture);

        public static string GD_LOADING_CONNECTION_MANAGED => ResourceManager.GetString("GD_LOADING_CONNECTION_MANAGED", resourceCulture);

        public static string GD_LOADING_CONNECTION_TEMPLATE => ResourceManager.GetString("GD_LOADING_CONNECTION_TEMPLATE", resourceCulture);

        /// <summary>
        /// Culture fallback example: with resourceCulture set to fr-CA, a read of this key tries
        /// fr-CA, then fr, then the neutral resources, and returns the first hit. If none holds the
        /// key, the result is null.
        /// </summary>
        public static string GlobalInfoPrefixFirstLine => ResourceManager.GetString("GlobalInfoPrefixFirstLine", resourceCulture);

        public static string GlobalInfoSeparatorDefault => ResourceManager.GetString("GlobalInfoSeparatorDefault", resourceCulture);

        public static string HOTEL_SHOW_MAP_COMMAND => ResourceManager.GetString("HOTEL_SHOW_MAP_COMMAND", resourceCulture);

        /// <summary>
        /// When resourceCulture is null, the lookup uses the current thread's CurrentUICulture. The
        /// same getter can then return different text on threads with different UI cultures.
        /// </summary>
        public static string LORRITIX_USER_GUIDE_NOT_FOUND_MESSAGE => ResourceManager.GetString("LORRITIX_USER_GUIDE_NOT_FOUND_MESSAGE", resourceCulture);

        public static string MAP_TITLE => ResourceManager.GetString("MAP_TITLE", resourceCulture);

        public static string MESSAGE_ABOUT_SMARTPOINT_BODY => ResourceManager.GetString("MESSAGE_ABOUT_SMARTPOINT_BODY", resourceCulture);

        public static string MESSAGE_IGNORED_ALREADY_ACTIVE => ResourceManager.GetString("MESSAGE_IGNORED_ALREADY_ACTIVE", resourceCulture);

        /// <summary>
        /// The three OSI_ keys differ only in their suffixes. OSI_SESSIONCONNECTION_CLOSED and
        /// OSI_SESSION_CLOSED are separate entries, not one name written two ways.
        /// </summary>
        public static string OSI_SESSIONCONNECTION_CLOSED => ResourceManager.GetString("OSI_SESSIONCONNECTION_CLOSED", resourceCulture);

        public static string OSI_SESSION_CLOSED => ResourceManager.GetString("OSI_SESSION_CLOSED", resourceCulture);

        public static string OSI_SESSION_NOT_AVAILABLE => ResourceManager.GetString("OSI_SESSION_NOT_AVAILABLE", resourceCulture);

        public static string PARAM_SIBBLING => ResourceManager.GetString("PARAM_SIBBLING", resourceCulture);

        public static string PLUGIN_EXECUTED_CALCULATOR => ResourceManager.GetString("PLUGIN_EXECUTED_CALCULATOR", resourceCulture);

        /// <summary>
        /// If no usable neutral resources can be found in the assembly, GetString throws
        /// MissingManifestResourceException. This happens on the first read of any getter in this
        /// class, not only this one.
        /// </summary>
        public static string RAISE_TERMINAL_CONNECTION_EVENT_NONSET_ERROR => ResourceManager.GetString("RAISE_TERMINAL_CONNECTION_EVENT_NONSET_ERROR", resourceCulture);

        public static string RECALCULATE_WINDOW_POSTIONS => ResourceManager.GetString("RECALCULATE_WINDOW_POSTIONS", resourceCulture);

        public static string REQUEST_ERROR_TRACE_DETAIL => ResourceManager.GetString("REQUEST_ERROR_TRACE_DETAIL", resourceCulture);

        public static string SABRE_HOTEL_MAP_PLUGIN_CALL => ResourceManager.GetString("SABRE_HOTEL_MAP_PLUGIN_CALL", resourceCulture);

        public static string SHOW_MAP_COMMAND => ResourceManager.GetString("SHOW_MAP_COMMAND", resourceCulture);

        public static string SMARTICON_NOTEPAD => ResourceManager.GetString("SMARTICON_NOTEPAD", resourceCulture);

        public static string SPRF_GARRINO_ID => ResourceManager.GetString("SPRF_GARRINO_ID", resourceCulture);

        public static string TERMINAL_MESSAGE_DEBUG => ResourceManager.GetString("TERMINAL_MESSAGE_DEBUG", resourceCulture);

        public static string TERMINAL_MESSAGE_NO_TE_CONTROL => ResourceManager.GetString("TERMINAL_MESSAGE_NO_TE_CONTROL", resourceCulture);

        /// <summary>
        /// Each TRACING_CRYPTIC_ getter, including the SOURCE_INFORMATION variants, maps to exactly
        /// one entry. The _UI and _UI_P keys are distinct, because lookup matches whole keys and
        /// never prefixes.
        /// </summary>
        public static string TRACING_CRYPTIC_ALIEN_PROPERTY => ResourceManager.GetString("TRACING_CRYPTIC_ALIEN_PROPERTY", resourceCulture);

        public static string TRACING_CRYPTIC_ENTRY_DETAIL_MESSAGE_DEFAULT => ResourceManager.GetString("TRACING_CRYPTIC_ENTRY_DETAIL_MESSAGE_DEFAULT", resourceCulture);

        public static string TRACING_CRYPTIC_REQUEST => ResourceManager.GetString("TRACING_CRYPTIC_REQUEST", resourceCulture);

        public static string TRACING_CRYPTIC_SOURCE_INFORMATION_DEFAULT => ResourceManager.GetString("TRACING_CRYPTIC_SOURCE_INFORMATION_DEFAULT", resourceCulture);

        public static string TRACING_CRYPTIC_SOURCE_INFORMATION_RESPONSE => ResourceManager.GetString("TRACING_CRYPTIC_SOURCE_INFORMATION_RESPONSE", resourceCulture);

        public static string TRACING_CRYPTIC_SOURCE_INFORMATION_UI => ResourceManager.GetString("TRACING_CRYPTIC_SOURCE_INFORMATION_UI", resourceCulture);

        public static string TRACING_CRYPTIC_SOURCE_INFORMATION_UI_P => ResourceManager.GetString("TRACING_CRYPTIC_SOURCE_INFORMATION_UI_P", resourceCulture);

        /// <summary>
        /// A null return from a missing key behaves differently depending on use. Concatenation
        /// treats it as empty text, while passing it as the format string to string.Format throws
        /// ArgumentNullException.
        /// </summary>
        public static string TRACING_ERROR => ResourceManager.GetString("TRACING_ERROR", resourceCulture);

        public static string TRACING_FAILED => ResourceManager.GetString("TRACING_FAILED", resourceCulture);

        public static string TRACING_INVALID_COMMAND => ResourceManager.GetString("TRACING_INVALID_COMMAND", resourceCulture);

        public static string UNSUPPORTED_HOST_CMD => ResourceManager.GetString("UNSUPPORTED_HOST_CMD", resourceCulture);

        /// <summary>
        /// VERBOSE_LOG_ keys come in start and _END pairs, such as
        /// VERBOSE_LOG_GET_DEFAULT_CONNECTION with VERBOSE_LOG_GET_DEFAULT_CONNECTION_END. Each
        /// half is its own entry, so dropping one from the resources leaves the other readable
        /// while the missing one returns null.
        /// </summary>
        public static string VERBOSE_LOG_GET_DEFAULT_CONNECTION => ResourceManager.GetString("VERBOSE_LOG_GET_DEFAULT_CONNECTION", resourceCulture);

        public static string VERBOSE_LOG_GET_DEFAULT_CONNECTION_END => ResourceManager.GetString("VERBOSE_LOG_GET_DEFAULT_CONNECTION_END", resourceCulture);

        public static string VERBOSE_LOG_GOT_RESPONSE_START => ResourceManager.GetString("VERBOSE_LOG_GOT_RESPONSE_START", resourceCulture);

        public static string VERBOSE_LOG_PRERESPONSE => ResourceManager.GetString("VERBOSE_LOG_PRERESPONSE", resourceCulture);

        public static string VERBOSE_LOG_RAISE_TERMINAL_CONNECTION_EVENT => ResourceManager.GetString("VERBOSE_LOG_RAISE_TERMINAL_CONNECTION_EVENT", resourceCulture);

        public static string VERBOSE_LOG_RAISE_TERMINAL_CONNECTION_EVENT_END => ResourceManager.GetString("VERBOSE_LOG_RAISE_TERMINAL_CONNECTION_EVENT_END", resourceCulture);

        /// <summary>
        /// The SEND_ENTRY keys run from VERBOSE_LOG_SEND_ENTRY to VERBOSE_LOG_SEND_ENTRY_TERMINAL
        /// in alphabetical order. The order of getters in this class has no effect on behaviour.
        /// </summary>
        public static string VERBOSE_LOG_SEND_ENTRY => ResourceManager.GetString("VERBOSE_LOG_SEND_ENTRY", resourceCulture);

        public static string VERBOSE_LOG_SEND_ENTRY_NO_TERMINAL_END => ResourceManager.GetString("VERBOSE_LOG_SEND_ENTRY_NO_TERMINAL_END", resourceCulture);

        public static string VERBOSE_LOG_SEND_ENTRY_POSTRESPONSE_END => ResourceManager.GetString("VERBOSE_LOG_SEND_ENTRY_POSTRESPONSE_END", resourceCulture);

        /// <summary>
        /// VERBOSE_LOG_SEND_ENTRY_PREPRESPONSE_END and VERBOSE_LOG_PRERESPONSE differ in spelling
        /// as well as prefix. Each key needs its own entry written exactly as quoted.
        /// </summary>
        public static string VERBOSE_LOG_SEND_ENTRY_PREPRESPONSE_END => ResourceManager.GetString("VERBOSE_LOG_SEND_ENTRY_PREPRESPONSE_END", resourceCulture);

        public static string VERBOSE_LOG_SEND_ENTRY_PREREQUEST => ResourceManager.GetString("VERBOSE_LOG_SEND_ENTRY_PREREQUEST", resourceCulture);

        public static string VERBOSE_LOG_SEND_ENTRY_PREREQUEST_END => ResourceManager.GetString("VERBOSE_LOG_SEND_ENTRY_PREREQUEST_END", resourceCulture);

        public static string VERBOSE_LOG_SEND_ENTRY_TERMINAL => ResourceManager.GetString("VERBOSE_LOG_SEND_ENTRY_TERMINAL", resourceCulture);

        /// <summary>
        /// Like every getter here, this one has no setter. Changing the returned text means
        /// changing the resource entry in each culture that overrides it.
        /// </summary>
        public static string WINDOW_SETTINGS_FILE => ResourceManager.GetString("WINDOW_SETTINGS_FILE", resourceCulture);

        /// <summary>
        /// The XML_CONNECTION_ATTRIBUTE_ getters only return strings from the resources. Nothing in
        /// this class reads or writes XML or applies escaping to the returned values.
        /// </summary>
        public static string XML_CONNECTION_ATTRIBUTE_DESCRIPTION => ResourceManager.GetString("XML_CONNECTION_ATTRIBUTE_DESCRIPTION", resourceCulture);

        public static string XML_CONNECTION_ATTRIBUTE_GDSCODE => ResourceManager.GetString("XML_CONNECTION_ATTRIBUTE_GDSCODE", resourceCulture);

        public static string XML_CONNECTION_ATTRIBUTE_HOSTACCESS_PROFILE => ResourceManager.GetString("XML_CONNECTION_ATTRIBUTE_HOSTACCESS_PROFILE", resourceCulture);

        public static string XML_CONNECTION_ATTRIBUTE_ID => ResourceManager.GetString("XML_CONNECTION_ATTRIBUTE_ID", resourceCulture);

        public static string XML_CONNECTION_ATTRIBUTE_ISDEFAULT => ResourceManager.GetString("XML_CONNECTION_ATTRIBUTE_ISDEFAULT", resourceCulture);

        /// <summary>
        /// The four SOURCE_ID_ keys share a long common prefix. A lookup matches the whole key
        /// only, so a stored entry with an extra or missing segment is not found.
        /// </summary>
        public static string XML_CONNECTION_ATTRIBUTE_SOURCE_ID_GARRINO_DUAL_COMMAND => ResourceManager.GetString("XML_CONNECTION_ATTRIBUTE_SOURCE_ID_GARRINO_DUAL_COMMAND", resourceCulture);

        public static string XML_CONNECTION_ATTRIBUTE_SOURCE_ID_GARRINO_GDS_LEGACY => ResourceManager.GetString("XML_CONNECTION_ATTRIBUTE_SOURCE_ID_GARRINO_GDS_LEGACY", resourceCulture);

        public static string XML_CONNECTION_ATTRIBUTE_SOURCE_ID_GARRINO_LEGACY => ResourceManager.GetString("XML_CONNECTION_ATTRIBUTE_SOURCE_ID_GARRINO_LEGACY", resourceCulture);

        public static string XML_CONNECTION_ATTRIBUTE_SOURCE_ID_GDS_COMMAND => ResourceManager.GetString("XML_CONNECTION_ATTRIBUTE_SOURCE_ID_GDS_COMMAND", resourceCulture);

        public static string XML_CONNECTION_ATTRIBUTE_TYPE => ResourceManager.GetString("XML_CONNECTION_ATTRIBUTE_TYPE", resourceCulture);

        /// <summary>
        /// VALUE_GARRINO, VALUE_GWS and VALUE_WORLDSPAN are read independently. When one is
        /// compared against other text, its casing comes from the stored entry, since GetString
        /// returns it unchanged.
        /// </summary>
        public static string XML_CONNECTION_ATTRIBUTE_VALUE_GARRINO => ResourceManager.GetString("XML_CONNECTION_ATTRIBUTE_VALUE_GARRINO", resourceCulture);

        public static string XML_CONNECTION_ATTRIBUTE_VALUE_GWS => ResourceManager.GetString("XML_CONNECTION_ATTRIBUTE_VALUE_GWS", resourceCulture);

        public static string XML_CONNECTION_ATTRIBUTE_VALUE_WORLDSPAN => ResourceManager.GetString("XML_CONNECTION_ATTRIBUTE_VALUE_WORLDSPAN", resourceCulture);

        public static string XML_CONNECTION_BRANCH_ID => ResourceManager.GetString("XML_CONNECTION_BRANCH_ID", resourceCulture);

        public static string XML_CONNECTION_ROOT_ATTRIBUTE_CONNECTION => ResourceManager.GetString("XML_CONNECTION_ROOT_ATTRIBUTE_CONNECTION", resourceCulture);

        /// <summary>
        /// The XML_CONNECTION_UNIVERSALAPI_ getters return whatever text the resources hold under
        /// each key for the chosen culture. A culture-specific resource can override any of them,
        /// so the result depends on resourceCulture as much as on the neutral entries.
        /// </summary>
        public static string XML_CONNECTION_UNIVERSALAPI_APIKEY => ResourceManager.GetString("XML_CONNECTION_UNIVERSALAPI_APIKEY", resourceCulture);

        public static string XML_CONNECTION_UNIVERSALAPI_CREDENTIALS => ResourceManager.GetString("XML_CONNECTION_UNIVERSALAPI_CREDENTIALS", resourceCulture);

        public static string XML_CONNECTION_UNIVERSALAPI_ENDPOINT => ResourceManager.GetString("XML_CONNECTION_UNIVERSALAPI_ENDPOINT", resourceCulture);

        public static string XML_CONNECTION_UNIVERSALAPI_KEY => ResourceManager.GetString("XML_CONNECTION_UNIVERSALAPI_KEY", resourceCulture);

        public static string XML_CONNECTION_UNIVERSALAPI_PASSWORD => ResourceManager.GetString("XML_CONNECTION_UNIVERSALAPI_PASSWORD", resourceCulture);

        public static string XML_CONNECTION_UNIVERSALAPI_URL => ResourceManager.GetString("XML_CONNECTION_UNIVERSALAPI_URL", resourceCulture);

        public static string XML_CONNECTION_UNIVERSALAPI_USERNAME => ResourceManager.GetString("XML_CONNECTION_UNIVERSALAPI_USERNAME", resourceCulture);

        /// <summary>
        /// These last getters follow the same rule as the rest. A key absent from every culture in
        /// the fallback chain yields null, while a key present only in the neutral resources yields
        /// the neutral text for every culture.
        /// </summary>
        public static string XML_CONNECTION_UNMATCHED_CONNECTION_ID => ResourceManager.GetString("XML_CONNECTION_UNMATCHED_CONNECTION_ID", resourceCulture);

        public static string XML_CONNECTION_UNMATCHED_SYSTEM => ResourceManager.GetString("XML_CONNECTION_UNMATCHED_SYSTEM", resourceCulture);
    }
}
