// The texts the special entries show (their help lines, confirmations and the formats of their
// listings).
namespace DesktopInstrumentation
{
    /// <summary>
    /// The names and texts of the desktop instrumentation API.
    /// </summary>
    public static class ConnectPipeApiNames
    {
        /// <summary>
        /// The texts answered on success.
        /// </summary>
        public static class ApiMethodResponseSuccess
        {
            /// <summary>
            /// The answer for a completed log copy has no placeholder and is shown exactly as
            /// written.
            /// </summary>
            public const string CopyLogSuccessfullyCompleted = "LOG FILES COPIED TO THE DESKTOP";

            /// <summary>
            /// This is the other outcome of a log copy, and it is also fixed text with no
            /// placeholder.
            /// </summary>
            public const string CopyLogSuccessfullyFailed = "LOG FILES COULD NOT BE COPIED";

            /// <summary>
            /// The connection-selector lines are indented four spaces, so each connection's fields
            /// sit under the unindented terminal line. {0} takes the value, so formatting with 'X'
            /// gives '    TYPE: X'.
            /// </summary>
            public const string ListConnSelectorConnType = "    TYPE: {0}";

            public const string ListConnSelectorConnTypeID = "    CONNECTION TYPE ID: {0}";

            public const string ListConnSelectorConnection = "    SESSION: {0}";

            public const string ListConnSelectorConnectionID = "    CONNECTION ID: {0}";

            /// <summary>
            /// Takes no argument but keeps the same four-space indent as the other connection
            /// lines.
            /// </summary>
            public const string ListConnSelectorConnectionNotSANS = "    NO SESSION";

            public const string ListConnSelectorDescription = "    DESCRIPTION: {0}";

            /// <summary>
            /// The fixed closing line of the connection listing, unindented like the terminal line.
            /// </summary>
            public const string ListConnSelectorFooter = "END OF CONNECTIONS";

            public const string ListConnSelectorIsDefault = "    DEFAULT: {0}";

            /// <summary>
            /// Unindented, so each terminal header starts at the margin above its indented
            /// connection lines. {0} takes the terminal.
            /// </summary>
            public const string ListConnSelectorPaneID = "TERMINAL: {0}";

            /// <summary>
            /// Holds one space character rather than an empty string, so a line written from it is
            /// never empty.
            /// </summary>
            public const string ListConnSelectorSpace = " ";

            public const string ListConnSelectorUApiKey = "    UNIVERSAL API KEY: {0}";

            /// <summary>
            /// The help lines pad each entry name with spaces so that the descriptions start in a
            /// shared column. For example, '#COPYLOG' and '#COPYLOG CONFIG' both reach their
            /// descriptions at the same position.
            /// </summary>
            public const string SpecialEntryCopyLog = "#COPYLOG              COPIES THE LOG FILES TO THE DESKTOP";

            public const string SpecialEntryCopyLogConfig = "#COPYLOG CONFIG       COPIES THE LOG AND CONFIGURATION FILES TO THE DESKTOP";

            /// <summary>
            /// This is an answer rather than a help line, and {0} takes the host of the current
            /// terminal.
            /// </summary>
            public const string SpecialEntryCurrentGDS = "CURRENT GDS IN THIS TERMINAL: {0}";

            public const string SpecialEntryDebug = "#DEBUG ON/OFF         SHOWS OR HIDES THE DEBUG WINDOW";

            /// <summary>
            /// Besides the combined ON/OFF help line above, the debug entry has four texts: an
            /// answer for off and for on, and a help line for each direction.
            /// </summary>
            public const string SpecialEntryDebugOff = "DEBUG WINDOW HIDDEN";

            public const string SpecialEntryDebugOffHelp = "#DEBUG OFF            HIDES THE DEBUG WINDOW";

            public const string SpecialEntryDebugOn = "DEBUG WINDOW SHOWN";

            public const string SpecialEntryDebugOnHelp = "#DEBUG ON             SHOWS THE DEBUG WINDOW";

            public const string SpecialEntryDeletePluginCache = "#DELETEPLUGINCACHE    DELETES THE CACHED LIST OF PLUGINS";

            /// <summary>
            /// The answer given after the cache is deleted carries the restart request within its
            /// own text.
            /// </summary>
            public const string SpecialEntryDeletePluginsCache = "PLUGINS CACHE DELETED - RESTART SMARTPOINT";

            /// <summary>
            /// Has no placeholder, so the name of the program that failed to start is not part of
            /// the answer.
            /// </summary>
            public const string SpecialEntryEXECError = "THE PROGRAM COULD NOT BE STARTED";

            public const string SpecialEntryEnablePluginDisablerOff = "PLUGIN DISABLER OFF";

            public const string SpecialEntryEnablePluginDisablerOn = "PLUGIN DISABLER ON";

            /// <summary>
            /// The per-terminal plugin switch follows the debug group's pattern: one combined help
            /// line, answers for on and off, and a help line for each direction.
            /// </summary>
            public const string SpecialEntryEnablePluginThis = "#ENABLEPLUGINTHIS ON/OFF  TURNS THE PLUGINS OF THIS TERMINAL ON OR OFF";

            public const string SpecialEntryEnablePluginThisOff = "PLUGINS TURNED OFF IN THIS TERMINAL";

            public const string SpecialEntryEnablePluginThisOffHelp = "#ENABLEPLUGINTHIS OFF TURNS THE PLUGINS OF THIS TERMINAL OFF";

            public const string SpecialEntryEnablePluginThisOn = "PLUGINS TURNED ON IN THIS TERMINAL";

            public const string SpecialEntryEnablePluginThisOnHelp = "#ENABLEPLUGINTHIS ON  TURNS THE PLUGINS OF THIS TERMINAL ON";

            /// <summary>
            /// For all plugins, only help lines are defined here and there are no state answers.
            /// </summary>
            public const string SpecialEntryEnablePlugins = "#ENABLEPLUGINS ON/OFF  TURNS ALL PLUGINS ON OR OFF";

            public const string SpecialEntryEnablePluginsOffHelp = "#ENABLEPLUGINS OFF    TURNS ALL PLUGINS OFF";

            public const string SpecialEntryEnablePluginsOnHelp = "#ENABLEPLUGINS ON     TURNS ALL PLUGINS ON";

            public const string SpecialEntryError = "#ERROR                SHOWS THE LAST ERROR";

            public const string SpecialEntryErrors = "ERRORS:";

            public const string SpecialEntryExec = "#EXEC <PROGRAM>       RUNS A PROGRAM OF THE SMARTPOINT FOLDER";

            public const string SpecialEntryFooter = "END OF SPECIAL ENTRIES";

            public const string SpecialEntryGDS = "#GDS                  SHOWS THE HOST OF THE TERMINAL";

            /// <summary>
            /// Each host setting comes as a bare label ending in a colon plus a Value form that
            /// appends {0} after the same label. For example, SpecialEntryGDSCypKeyMappingValue
            /// with 'US' gives 'KEYBOARD MAPPING: US'.
            /// </summary>
            public const string SpecialEntryGDSCypKeyMapping = "KEYBOARD MAPPING:";

            public const string SpecialEntryGDSCypKeyMappingValue = "KEYBOARD MAPPING: {0}";

            public const string SpecialEntryGDSCypLanguages = "CRYPTIC LANGUAGES:";

            public const string SpecialEntryGDSCypPrimaryLanguage = "PRIMARY CRYPTIC LANGUAGE:";

            public const string SpecialEntryGDSCypPrimaryLanguageValue = "PRIMARY CRYPTIC LANGUAGE: {0}";

            public const string SpecialEntryGDSCypSecondaryLanguage = "SECONDARY CRYPTIC LANGUAGE:";

            public const string SpecialEntryGDSCypSecondaryLanguageValue = "SECONDARY CRYPTIC LANGUAGE: {0}";

            /// <summary>
            /// The help output is framed by this header and SpecialEntryFooter. The four note lines
            /// carry two sentences, each broken over two lines, so they must be written in order to
            /// read correctly.
            /// </summary>
            public const string SpecialEntryHeader = "SMARTPOINT SPECIAL ENTRIES";

            public const string SpecialEntryHelp = "#HELP                 LISTS THE SPECIAL ENTRIES";

            public const string SpecialEntryHelpNote1 = "SPECIAL ENTRIES ARE ANSWERED BY SMARTPOINT";

            public const string SpecialEntryHelpNote2 = "AND ARE NOT SENT TO THE HOST.";

            public const string SpecialEntryHelpNote3 = "ENTER THEM AFTER THE START OF MESSAGE";

            public const string SpecialEntryHelpNote4 = "AND PRESS ENTER.";

            public const string SpecialEntryHide = "#HIDE                 HIDES SMARTPOINT";

            public const string SpecialEntryInfo = "#INFO                 SHOWS SMARTPOINT VERSION AND ENVIRONMENT";

            /// <summary>
            /// Takes three arguments in order: {0} the date, {1} the revision and {2} the user.
            /// Passing fewer makes string.Format throw a FormatException.
            /// </summary>
            public const string SpecialEntryInfoDateRevUser = "DATE: {0} REVISION: {1} USER: {2}";

            /// <summary>
            /// The lines ending in {0}{1} take two arguments written with nothing between them, so
            /// any separator has to be inside one of the arguments. For example, 'YES' and '' give
            /// 'INCREMENTAL UPDATES ENABLED: YES'.
            /// </summary>
            public const string SpecialEntryInfoIncrementalUpdatesEnabled = "INCREMENTAL UPDATES ENABLED: {0}{1}";

            public const string SpecialEntryInfoInstallDate = "INSTALLED:";

            public const string SpecialEntryInfoMarketplaceEnabled = "MARKETPLACE ENABLED: {0}{1}";

            public const string SpecialEntryInfoMarketplaceEnvironment = "MARKETPLACE ENVIRONMENT: {0}{1}";

            /// <summary>
            /// The number is inserted exactly as the caller formats it, and the text always reads
            /// BYTES after it.
            /// </summary>
            public const string SpecialEntryInfoMemory = "MEMORY USED: {0} BYTES";

            /// <summary>
            /// Contains only the placeholder, so the line is the argument's text unchanged.
            /// </summary>
            public const string SpecialEntryInfoName = "{0}";

            /// <summary>
            /// {0} is the name and {1} the version, so 'APP' and '1.2' give 'APP VERSION 1.2'.
            /// </summary>
            public const string SpecialEntryInfoNameAndVersion = "{0} VERSION {1}";

            public const string SpecialEntryInfoNetVersion = ".NET VERSION: {0}";

            public const string SpecialEntryInfoOSVersion = "OPERATING SYSTEM: {0}{1}";

            public const string SpecialEntryInfoReversion = "REVISION:";

            public const string SpecialEntryInfoUseManageCommunications = "MANAGED COMMUNICATIONS: {0}{1}";

            public const string SpecialEntryInfoUser = "USER:";

            public const string SpecialEntryInfoVboxVersion = "ENVIRONMENT: {0}{1}";

            public const string SpecialEntryListAllConnections = "#LISTALLCONNECTIONS   LISTS THE CONNECTIONS OF ALL TERMINALS";

            public const string SpecialEntryListConnSelector = "#LISTCONNSELECTOR     LISTS THE CONNECTIONS OF THE CONNECTION SELECTOR";

            public const string SpecialEntryListConnections = "#LISTCONNECTIONS      LISTS THE CONNECTIONS OF THIS WINDOW";

            /// <summary>
            /// These connection detail lines share the four-space indent of the selector listing,
            /// so they nest under a header line.
            /// </summary>
            public const string SpecialEntryListGDClientid = "    CLIENT ID: {0}";

            public const string SpecialEntryListGDConnectionname = "    CONNECTION NAME: {0}";

            public const string SpecialEntryListGDIsApollo = "    APOLLO MODE: {0}";

            public const string SpecialEntryListGDSId = "    SOURCE ID: {0}";

            /// <summary>
            /// Fixed text with no placeholder.
            /// </summary>
            public const string SpecialEntryNoValue = "(NONE)";

            /// <summary>
            /// Shared services follow one scheme for each area (all, ancillaries, fare shop and
            /// seating): an answer for off and for on, a help line for each, and a Switch text
            /// whose {0} shows that area's current state.
            /// </summary>
            public const string SpecialEntrySharedServicesAllOff = "ALL SHARED SERVICES TURNED OFF";

            public const string SpecialEntrySharedServicesAllOffHelp = "#SHAREDSERVICES OFF   TURNS ALL SHARED SERVICES OFF";

            public const string SpecialEntrySharedServicesAllOn = "ALL SHARED SERVICES TURNED ON";

            public const string SpecialEntrySharedServicesAllOnHelp = "#SHAREDSERVICES ON    TURNS ALL SHARED SERVICES ON";

            public const string SpecialEntrySharedServicesAncillariesOff = "SHARED SERVICES FOR ANCILLARIES TURNED OFF";

            public const string SpecialEntrySharedServicesAncillariesOffHelp = "#SHAREDSERVICES ANCILLARIES OFF  TURNS THEM OFF FOR ANCILLARIES";

            public const string SpecialEntrySharedServicesAncillariesOn = "SHARED SERVICES FOR ANCILLARIES TURNED ON";

            public const string SpecialEntrySharedServicesAncillariesOnHelp = "#SHAREDSERVICES ANCILLARIES ON   TURNS THEM ON FOR ANCILLARIES";

            public const string SpecialEntrySharedServicesAncillariesSwitch = "SHARED SERVICES FOR ANCILLARIES: {0}";

            public const string SpecialEntrySharedServicesFareShopOff = "SHARED SERVICES FOR FARE SHOP TURNED OFF";

            public const string SpecialEntrySharedServicesFareShopOffHelp = "#SHAREDSERVICES FARESHOP OFF     TURNS THEM OFF FOR FARE SHOP";

            public const string SpecialEntrySharedServicesFareShopOn = "SHARED SERVICES FOR FARE SHOP TURNED ON";

            public const string SpecialEntrySharedServicesFareShopOnHelp = "#SHAREDSERVICES FARESHOP ON      TURNS THEM ON FOR FARE SHOP";

            public const string SpecialEntrySharedServicesFareShopSwitch = "SHARED SERVICES FOR FARE SHOP: {0}";

            /// <summary>
            /// The global state line has no help pair of its own. Both SharedServicesHelp and
            /// SharedServicesStatusHelp describe the bare entry, the first as show or switch and
            /// the second as show only.
            /// </summary>
            public const string SpecialEntrySharedServicesGlobalSwitch = "SHARED SERVICES: {0}";

            public const string SpecialEntrySharedServicesHelp = "#SHAREDSERVICES       SHOWS OR SWITCHES THE SHARED SERVICES";

            public const string SpecialEntrySharedServicesSeatingOff = "SHARED SERVICES FOR SEATING TURNED OFF";

            public const string SpecialEntrySharedServicesSeatingOffHelp = "#SHAREDSERVICES SEATING OFF      TURNS THEM OFF FOR SEATING";

            public const string SpecialEntrySharedServicesSeatingOn = "SHARED SERVICES FOR SEATING TURNED ON";

            public const string SpecialEntrySharedServicesSeatingOnHelp = "#SHAREDSERVICES SEATING ON       TURNS THEM ON FOR SEATING";

            public const string SpecialEntrySharedServicesSeatingSwitch = "SHARED SERVICES FOR SEATING: {0}";

            public const string SpecialEntrySharedServicesStatusHelp = "#SHAREDSERVICES       SHOWS WHICH SHARED SERVICES ARE ON";
        }
    }
}

namespace DesktopInstrumentation
{
    /// <summary>
    /// Names of the settings categories of the marketplace configuration.
    /// </summary>
    public static class CategoryNames
    {
        /// <summary>
        /// Because this is a const, its value is copied into calling assemblies at compile time, so
        /// changing it requires rebuilding them.
        /// </summary>
        public const string MarketplaceEnvironment = "MarketplaceEnvironment";
    }
}
