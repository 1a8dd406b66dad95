// Names and keys the program's code shares with its plug-ins, dialogs and settings files.
// Where a plug-in of this product answers a command, the command name and parameter/result keys
// are the ones that plug-in declares ([PluginInvokedMethod(Command = ...)]).
namespace Fenvato.Smartpoint.Controls.Search.Helpers
{
    /// <summary>Air availability (plug-in "AirAvailability") and fare shopping search.</summary>
    public static class AFSConstants
    {
        /// <summary>General storage flag: the availability plug-in is loaded.</summary>
        public const string AVAILABILITY_PLUGIN_EXISTS_KEY = "IsAirAvailabilityPluginPresent";

        /// <summary>General storage flag: the fare shopping plug-in is loaded.</summary>
        public const string FS_SHOPPING_PLUGIN_EXISTS_KEY = "IsFareShoppingPluginPresent";

        public const string PLUGIN_CONTROL_PROPERTY_NAME = "Terminal";

        public const string PLUGIN_SEARCH_PROPERTY_NAME = "AvailabilitySearch";

        public const string PLUGIN_INVOKE_AVAILABILITY_SEARCH = "ProcessAirAvailability";

        /// <summary>True when the plug-in could not run the search.</summary>
        public const string PLUGIN_AVAILABILITY_SEARCH_RESULT = "IsError";

        public const string PLUGIN_INVOKE_PREV_AVAILABILITY_SEARCH = "GetPreviousSearchAir";

        public const string PLUGIN_PREV_AVAILABILITY_SEARCH_RESULT = "PreviosSearch";
    }

    /// <summary>Car availability search (plug-in "CarAvailability").</summary>
    public static class FSConstants
    {
        public const string CAR_PLUGIN_EXISTS_KEY = "IsCarAvailabilityPluginPresent";

        public const string CAR_SEARCH_PROPERTY_NAME = "CarSearch";

        public const string DROPOFF_VENDOR_LOCATION_PROPERTY_NAME = "DropoffVendorLocation";

        public const string PLUGIN_INVOKE_CAR_AVAILABILITY_SEARCH = "GetCarSearchWithSearchObject";
    }

    /// <summary>Hotel availability search (plug-in "HotelAvailability").</summary>
    public static class CommandPluginConstants
    {
        public const string IsHotelAvailabilityPluginPresent = "IsHotelAvailabilityPluginPresent";

        public const string TEControl = "Terminal";

        public const string HotelSearch = "HotelSearch";

        public const string HotelAvailCommand = "GetHotelSearch";

        /// <summary>Result key: true when the plug-in did not run the search.</summary>
        public const string ByPassSearch = "ByPassSearch";
    }

    /// <summary>Air availability entry building.</summary>
    public static class BAFSConstants
    {
        /// <summary>Carrier code written into the entry for "any carrier".</summary>
        public const string ANY_CARRIER_CODE = "YY";
    }
}

namespace Fenvato.Smartpoint.Common
{
    /// <summary>On/off labels of the information special entries.</summary>
    public static class ConfigExtensions
    {
        public const string Usage_On_Label = "ON";

        public const string Usage_Off_Label = "OFF";

        public const string SharedServicesUsageOnLabel = "ON";

        public const string SharedServicesUsageOffLabel = "OFF";
    }

    /// <summary>How the shared services' requests and responses are logged.</summary>
    public enum TracingType
    {
        None,
        EncryptedLogging
    }

    /// <summary>Logging of the shared services' requests and responses.</summary>
    public static class WCFTraceListener
    {
        public static TracingType TraceWCFReqRes { get; set; }
    }

    /// <summary>Texts and file names of the host user settings.</summary>
    public static class ApplicationConstants
    {
        /// <summary>Letters only.</summary>
        public const string AZ = "^[A-Z]+$";

        /// <summary>File (under the local application data folder) of a connection's session workflow ids; {0} is the connection id.</summary>
        public const string ConnectionBindingConfigurationFileName = @"\ConnectionBinding_{0}.xml";

        public const string NullHostFactoryMessage = "hostFactory";
    }

    /// <summary>Keys the program keeps in general storage.</summary>
    public static class GeneralStorgeKeys
    {
        public const string IsInSafeMode = "IsInSafeMode";
    }

    /// <summary>Plug-ins of the program's own functions.</summary>
    public static class SystemPlugins
    {
        /// <summary>General storage flag: the area switcher plug-in is loaded (the key 019 stores).</summary>
        public const string AreaSwitcherKey = "AreaSwitcherAvailable";
    }

    /// <summary>Host entries and replies of the sign off.</summary>
    public static class TerminalCommands
    {
        public const string SignOff = "SOF";

        public const string UserPasswordCommand = "SOF/";

        public const string EnterYourPassword = "ENTER YOUR PASSWORD";

        public const string SignOffTransactionCompleted = "SIGN OFF";

        public const string SignOffTransactionCompletedInfiniSource = "SIGNED OFF";

        public const string CloseSessionTransactionCompleted = "SESSION CLOSED";
    }

    /// <summary>Host entries used when reading a response page by page.</summary>
    public static class CommonConstants
    {
        public const string MORE_COMMAND = "MD";

        public const string MORE_PAGE_COMMAND_FOR_AMADEUS = "PN";

        public const string ENTER_COMMAND = ">";
    }

    /// <summary>Keys of the Application.Properties the windows read.</summary>
    public static class SmartpointWindowBehaviors
    {
        /// <summary>Whether closing the program asks the user first.</summary>
        public const string PROMPT_CLOSE_BEHAVIOR_ENABLED = "ShowDialogAtShutdown";
    }

    /// <summary>Names of the dialog windows (their saved positions are kept under these names).</summary>
    public static class SmartWindowNames
    {
        public const string BookingFileRemarksWindow = "BookingFileRemarksWindow";

        public const string NotepadQualifiersWindow = "NotepadQualifiersWindow";

        public const string NotepadHistoryWindow = "NotepadHistoryWindow";
    }

    /// <summary>Names of the dialog windows (their saved positions are kept under these names).</summary>
    public static class SmartpointWindowTypes
    {
        public const string ConsolidatedHistoryDialog = "ConsolidatedHistoryDialog";
    }

    /// <summary>Desktop environments a feature checks for.</summary>
    public static class DesktopEnvironment
    {
        public const Helpers.Core.CoreHelper.DesktopType FAA = Helpers.Core.CoreHelper.DesktopType.FAA;
    }

}

namespace Fenvato.Smartpoint
{
    /// <summary>
    /// Tabs of the booking file remarks dialog, as passed to CreateBookingFileRemarkWindow.BookingFileRemarksWindow.
    /// </summary>
    public static class BookingFileRemarks
    {
        public const int NOTEPAD = 0;

        public const int REMINDER = 1;
    }

    /// <summary>
    /// Tabs of the booking file remarks dialog (see BookingFileRemarks); None opens none of them.
    /// </summary>
    public enum BookingFileRemarkDataChoices
    {
        None = -1,
        TravelComponents = 2,
        InvoiceRemarks = 3,
        AccountCodes = 4
    }

    /// <summary>Texts of the exceptions the menu helper throws.</summary>
    public static class Strings
    {
        public const string EXCEP_DOM_SMARTHELP_NOT_FOUND = "The smart help menu was not found.";

        public const string EXCEP_APP_MENU_ITEM_NOT_FOUND = "The application menu item was not found.";

        public const string EXCEP_SMARTMENU_UI_CONFIG_TE = "The terminal of the smart menu is not configured.";

        public const string EXCEP_MENU_WITH_NAME_DOES_NOT_EXIST = "The menu {0} does not exist.";

        public const string EXCEP_INVALID_ARGUMENT_GET_MENU = "The menu name is missing.";

        public const string EXCEP_CONFIG_TE_CONTROL = "The terminal control is not configured.";
    }

    /// <summary>Texts of the host user settings' log entries and exceptions.</summary>
    public static class Messages
    {
        public const string DoCurrentAgencyInformationQuery_OnPropertyChanged_Property_not_set__hostFactory__must_have_a_value__ = "DoCurrentAgencyInformationQuery: property not set, a value is needed: ";

        public const string Msg_PropertyMustHaveAValue__ = "Property must have a value: ";

        public const string Msg_MakingAndNewHMCTCommandCall = "Making a new HMCT command call.";

        public const string Msg_UsingCachedHMCTCommandResults = "Using cached HMCT command results.";

        public const string Msg_ExceptionDetails = "Exception details: {0}";
    }
}

namespace Fenvato.Smartpoint.Helpers.AreaSwitcher
{
    /// <summary>Names of the host work areas.</summary>
    public static class AreaHelper
    {
        public const string WORK_AREA_B = "S B";

        public const string WORK_AREA_C = "S C";

        public const string WORK_AREA_D = "S D";

        public const string WORK_AREA_E = "S E";

        public const string WORK_AREA_F = "S F";
    }
}

namespace Fenvato.Smartpoint.Helpers.UI
{
    /// <summary>Markers of the terminal text.</summary>
    public static class SpecialKeysSmartpoint
    {
        /// <summary>Stands for a line break in a text written to the terminal.</summary>
        public const string Replace = "\\n";

        /// <summary>Start-of-message marker.</summary>
        public const string StartOfMarker = ">";
    }

    /// <summary>Binding paths of the terminal window's header (properties of its terminal control).</summary>
    public static class BindingSourceNames
    {
        public const string CURRENT_PCC = "DisplayableCurrentPcc";
    }

    /// <summary>Keys of the texts <see cref="StringLocalizer"/> gives.</summary>
    public static class StringKeys
    {
        public const string TerminalContentNotExist = "TerminalContentNotExist";
    }

    /// <summary>Localized texts by key, from the program's string resources.</summary>
    public sealed class StringLocalizer
    {
        private static readonly StringLocalizer instance = new StringLocalizer();

        public static StringLocalizer Instance
        {
            get { return instance; }
        }

        public string GetLocalizedString(string key)
        {
            return Properties.Resources.ResourceManager.GetString(key, Properties.Resources.Culture) ?? key;
        }
    }
}

namespace Fenvato.Smartpoint.Controls.Pnr.Sections
{
    /// <summary>Section button ids of the PNR viewer.</summary>
    public static class PNRCommandsButtonSectionConstants
    {
        public const string PEL = "btnElectronicData";
    }

    /// <summary>Connection type names of the connections file.</summary>
    public static class TypeStringConstants
    {
        public const string USERNAME = "USERNAME";
    }
}

namespace Fenvato.Smartpoint.Properties
{
    /// <summary>Keys of the Application.Properties.</summary>
    public static class HelperConstants
    {
        public const string ShutDownApplication = "isShutDownExecuted";
    }
}

namespace Fenvato.Smartpoint.Properties
{
    /// <summary>Parameter keys and commands of the instrumentation plug-in.</summary>
    public static class ResourcesShared
    {
        public const string contentStr = "content";

        public const string pluginInstrumentation = "RecordXmlResponse";
    }

    /// <summary>Query keys and commands of the marketplace plug-ins.</summary>
    public static class ResourcesMarketplace
    {
        public const string plugin_interfaceName = "interfaceName";

        public const string SemScreen = "SemScreen";

        public const string SemQueryParameterPccToEmulate = "PccToEmulate";

        public const string plugin_semQueryListingSem = "SemQueryListingSem";
    }
}

namespace Fenvato.Smartpoint.Logging
{
    /// <summary>Event ids of the program's trace entries.</summary>
    public static class ApplicationEventCode
    {
        public enum LoggingEventCode
        {
            ErrorInfoFromLibrary = 1000,
            ROI = 2000
        }
    }
}

namespace Fenvato.Smartpoint.Controls
{
    public partial class TerminalExpanderControl
    {
        /// <summary>Images whose source path holds this name belong to the "hide full terminal" state.</summary>
        private const string HideFullTeUpPath = "HideFullTe";
    }
}

namespace Fenvato.Smartpoint.Controls.Enumerators
{
    /// <summary>Parameter keys of the terminal handed to a plug-in command.</summary>
    public static class TerminalContextProperties
    {
        public const string TERMINAL_CONTROL = "Terminal";
    }

    /// <summary>Plug-in commands the program invokes.</summary>
    public static class SmartpointCommandIds
    {
        public const string RETIRE_FARE_OPTIONS = "RetireFareOptions";
    }

    /// <summary>Result keys of plug-in commands that hand a command back.</summary>
    public static class ReturnParameterIdNames
    {
        public const string LaunchCommand = "LaunchCommand";

        public const string CommandForButton = "CommandForButton";
    }
}

namespace Fenvato.Smartpoint.Helpers.Core
{
    /// <summary>Plug-in commands of the client file plug-in.</summary>
    public static class PluginCommandHelper
    {
        public const string ManageAgencyCommand = "ShowAgencyClientFile";

        public const string ManageBusinessCommand = "ShowBusinessClientFile";

        public const string ManagePersonalCommand = "ShowPersonalClientFile";
    }

    /// <summary>Tabs of the special service dialog (the tab index CreateSpecialServiceWindow.SpecialServiceWindow takes).</summary>
    public static class TypeOfSpecialServiceModalWindowActions
    {
        public const int NewSsrElement = 0;

        public const int NewOtherSupplementaryInformation = 2;
    }
}

namespace Fenvato.Smartpoint.Properties
{
    /// <summary>Names of the program's routed commands.</summary>
    public static class ResourcesTexts
    {
        public const string DEFAULT_COMMAND = "PNR";
    }
}

namespace Fenvato.Smartpoint.Helpers
{
    using System.Windows;
    using System.Windows.Input;

    /// <summary>Which element has the keyboard focus within a part of a window.</summary>
    public static class FocusManagerHelper
    {
        /// <summary>The focused element of the focus scope <paramref name="element"/> belongs to.</summary>
        public static IInputElement GetFocusedElement(DependencyObject element)
        {
            DependencyObject scope = FocusManager.GetFocusScope(element);
            return scope == null ? null : FocusManager.GetFocusedElement(scope);
        }
    }

    /// <summary>
    /// Asks the agent for a text in a dialog; the customer information and form of payment
    /// forms use it.
    /// </summary>
    public class RetrieveUserInput : Fenvato.Smartpoint.CommonLibrary.Controls.CustomerInformation.ViewModels.IRetrieveUserInput
    {
        /// <summary>
        /// Shows <paramref name="caption"/> with <paramref name="inputText"/> to edit; the edited
        /// text, or null when the dialog was cancelled.
        /// </summary>
        public string GetUserInput(string title, string caption, string inputText)
        {
            string edited;
            return UI.UIHelper.Instance.ShowInputDialog(title, caption, inputText, out edited) ? edited : null;
        }
    }
}

namespace Fenvato.Smartpoint
{
    /// <summary>
    /// Names, patterns and markers the program's windows, settings and host conversations use.
    /// </summary>
    public static class Constants
    {
        /// <summary>Name of the calendar dialog window.</summary>
        public const string CALENDAR_WINDOW_ID = "CalendarWindow";

        /// <summary>Resource key of the background brush of the program's windows.</summary>
        public const string SMART_WINDOW_BACKGROUND_BRUSH = "SmartWindowBackgroundBrush";

        /// <summary>Background image setting of a window that uses the default background (none).</summary>
        public const string DefaultImageWindow = "";

        /// <summary>Background image setting of a window that keeps its current background.</summary>
        public const string CurrentImageWindow = "Current";

        /// <summary>Font of a new terminal window.</summary>
        public const string DefaultTEFontType = "Courier New";

        /// <summary>Prefix of the name of a new terminal window.</summary>
        public const string DefaultSmartpointWindowID = "SmartpointWindow_";

        /// <summary>Files of the program's folder that can hold a skin.</summary>
        public const string Filter = "*.dll";

        /// <summary>General storage key of the notepad remarks entered in this session.</summary>
        public const string NOTEPAD_HISTORY_GENERALSTORAGE_ID = "NotepadHistory";

        /// <summary>An emulation entry: SEM/pcc/AG.</summary>
        public const string EmulationCommand = @"^SEM/[A-Z0-9]{3,4}/AG$";

        /// <summary>Beginnings of the host's answers to a successful emulation, by host.</summary>
        public const string EmulationProductionHostResponse = "PROCEED";

        public const string EmulationTestHostResponse = "PROCEED - TEST";

        public const string EmulationSandboxHostResponse = "PROCEED - SANDBOX";

        public const string EmulationAlternateHostResponse = "PROCEED - ALTERNATE";

        /// <summary>Line of a host answer that asks for an empty entry to send the rest.</summary>
        public const string FEEDBACK_ACTION_LINE_TO_CONTINUE = ")>";

        /// <summary>Line of a host answer that ends a concatenated part.</summary>
        public const string FEEDBACK_ENDOFCONCATENATIONTAG = "><";

        /// <summary>Line feed inside a host text.</summary>
        public const string FEEDBACK_LINEFEEDCHARACTER = "\n";

        /// <summary>Sign-on cities and department codes of offices that are not agencies.</summary>
        public static class OfficeIdentifiers
        {
            public const string ServiceBureau = "SVB";

            public const string InternalNetwork = "INT";

            public const string ExternalNetwork = "EXT";

            public const string WoodingDeAmicis = "WDA";
        }
    }
}

namespace Fenvato.Smartpoint.Helpers.AreaSwitcher
{
    /// <summary>Markers of the host session.</summary>
    public static class SessionToken
    {
        /// <summary>
        /// The text the host adds to a work area answer to keep the session alive; it is not
        /// shown to the agent.
        /// </summary>
        public const string KEEP_SESSION_ALIVE_TOKEN = "*KEEPALIVE*";
    }
}

namespace Fenvato.Smartpoint.Helpers
{
    /// <summary>Values of the optional services the seat map looks for.</summary>
    public static class SeatMapResources
    {
        public static class OptionalServices
        {
            /// <summary>Type of a paid (pre-reserved) seat.</summary>
            public const string OPTIONAL_SERVICE_TYPE_RESERVED_SEAT = "PreReservedSeatAssignment";
        }
    }
}
