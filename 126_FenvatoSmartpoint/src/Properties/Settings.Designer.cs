namespace Fenvato.Smartpoint.Properties
{
    /// <summary>
    /// The program's settings. Those the program changes while it runs are user-scoped (saved per
    /// user); the others are application-scoped, set in the applicationSettings of the program's
    /// config, which the Admin tool edits. The defaults are the values below.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// Folder, under the program folder, the plug-ins are loaded from.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Plugins")]
        public string PluginsFolder
        {
            get { return ((string)(this["PluginsFolder"])); }
        }

        /// <summary>
        /// Stops another copy of the program in the same session when one starts.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool SingleInstanceApp
        {
            get { return ((bool)(this["SingleInstanceApp"])); }
        }

        /// <summary>
        /// Starts the program embedded in the Elsavan desktop (GDSTART).
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool LaunchWithElsavanDesktop
        {
            get { return ((bool)(this["LaunchWithElsavanDesktop"])); }
        }

        /// <summary>
        /// True until the user settings of a previous version have been taken over.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool FirstRun
        {
            get { return ((bool)(this["FirstRun"])); }
            set { this["FirstRun"] = value; }
        }

        /// <summary>
        /// Plug-ins with a marketplace Id need a certified license.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool MarketplaceEnabled
        {
            get { return ((bool)(this["MarketplaceEnabled"])); }
            set { this["MarketplaceEnabled"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool CheckTerminalServices
        {
            get { return ((bool)(this["CheckTerminalServices"])); }
            set { this["CheckTerminalServices"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IncrementalUpdatesEnabled
        {
            get { return ((bool)(this["IncrementalUpdatesEnabled"])); }
            set { this["IncrementalUpdatesEnabled"] = value; }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IsPluginDisablerActive
        {
            get { return ((bool)(this["IsPluginDisablerActive"])); }
        }

        /// <summary>
        /// Minutes without an entry before the idle notification.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("30")]
        public double IdleTimer
        {
            get { return ((double)(this["IdleTimer"])); }
        }

        /// <summary>
        /// Minutes between working set trims; 0 for none.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public double IntervalFlushMemory
        {
            get { return ((double)(this["IntervalFlushMemory"])); }
        }

        /// <summary>
        /// Colour theme file of the Themes folder.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Default_Theme.xaml")]
        public string DefaultTEColors
        {
            get { return ((string)(this["DefaultTEColors"])); }
            set { this["DefaultTEColors"] = value; }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Default")]
        public string WindowLayoutTemplate
        {
            get { return ((string)(this["WindowLayoutTemplate"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool AllowSavingWindowsOutsideScreens
        {
            get { return ((bool)(this["AllowSavingWindowsOutsideScreens"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int AllowTransparencyInWindows
        {
            get { return ((int)(this["AllowTransparencyInWindows"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string DataDirectory
        {
            get { return ((string)(this["DataDirectory"])); }
        }

        /// <summary>
        /// Host connections of the program's own (HostAccess) rather than the desktop's.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool UseManagedCommunications
        {
            get { return ((bool)(this["UseManagedCommunications"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool GarrinoOnlyMode
        {
            get { return ((bool)(this["GarrinoOnlyMode"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool SingleSession
        {
            get { return ((bool)(this["SingleSession"])); }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool EnableCrypticEntriesLogging
        {
            get { return ((bool)(this["EnableCrypticEntriesLogging"])); }
            set { this["EnableCrypticEntriesLogging"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool DisplayLoginWindow
        {
            get { return ((bool)(this["DisplayLoginWindow"])); }
            set { this["DisplayLoginWindow"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool AutoDisplayEmulationWindow
        {
            get { return ((bool)(this["AutoDisplayEmulationWindow"])); }
            set { this["AutoDisplayEmulationWindow"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool DisplayWhenResolutionChanges
        {
            get { return ((bool)(this["DisplayWhenResolutionChanges"])); }
            set { this["DisplayWhenResolutionChanges"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool DisplaySeatGuru
        {
            get { return ((bool)(this["DisplaySeatGuru"])); }
            set { this["DisplaySeatGuru"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool EmbedInDesktop
        {
            get { return ((bool)(this["EmbedInDesktop"])); }
            set { this["EmbedInDesktop"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool HideDesktop
        {
            get { return ((bool)(this["HideDesktop"])); }
            set { this["HideDesktop"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool EnableApplicationInsights
        {
            get { return ((bool)(this["EnableApplicationInsights"])); }
            set { this["EnableApplicationInsights"] = value; }
        }

        /// <summary>The user opted in to send usage data (read by the Application Insights trace listener, 145).</summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool EnableAnalytics
        {
            get { return ((bool)(this["EnableAnalytics"])); }
        }

        /// <summary>The user opted in to send only session start and login data (145).</summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool EnableMinimalAnalytics
        {
            get { return ((bool)(this["EnableMinimalAnalytics"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool EnableGridView
        {
            get { return ((bool)(this["EnableGridView"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool EnableNativeMode
        {
            get { return ((bool)(this["EnableNativeMode"])); }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool SoftwareRenderingOnly
        {
            get { return ((bool)(this["SoftwareRenderingOnly"])); }
            set { this["SoftwareRenderingOnly"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool SwitchControls
        {
            get { return ((bool)(this["SwitchControls"])); }
            set { this["SwitchControls"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool TerminalBottomBarIsMinimized
        {
            get { return ((bool)(this["TerminalBottomBarIsMinimized"])); }
            set { this["TerminalBottomBarIsMinimized"] = value; }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ShowBlinkingCaret
        {
            get { return ((bool)(this["ShowBlinkingCaret"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool BlockCaret
        {
            get { return ((bool)(this["BlockCaret"])); }
        }

        /// <summary>
        /// Milliseconds between caret blinks.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("500")]
        public double BlinkingCaretTimer
        {
            get { return ((double)(this["BlinkingCaretTimer"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ShowNewCIScreen
        {
            get { return ((bool)(this["ShowNewCIScreen"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ShowUnsupportedFormatFeedbackForm
        {
            get { return ((bool)(this["ShowUnsupportedFormatFeedbackForm"])); }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool NotShowMessageHelpBrowserWhatsNewinSmartpoint
        {
            get { return ((bool)(this["NotShowMessageHelpBrowserWhatsNewinSmartpoint"])); }
            set { this["NotShowMessageHelpBrowserWhatsNewinSmartpoint"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool OpenCalendarOnStartUp
        {
            get { return ((bool)(this["OpenCalendarOnStartUp"])); }
            set { this["OpenCalendarOnStartUp"] = value; }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool AgentAlertAllowsFullMessage
        {
            get { return ((bool)(this["AgentAlertAllowsFullMessage"])); }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string AutoReceive
        {
            get { return ((string)(this["AutoReceive"])); }
            set { this["AutoReceive"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool SameThemeInPnrChecked
        {
            get { return ((bool)(this["SameThemeInPnrChecked"])); }
            set { this["SameThemeInPnrChecked"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ViewpointRefresh
        {
            get { return ((bool)(this["ViewpointRefresh"])); }
            set { this["ViewpointRefresh"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool LoggingOn
        {
            get { return ((bool)(this["LoggingOn"])); }
            set { this["LoggingOn"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool SOALOGGINGON
        {
            get { return ((bool)(this["SOALOGGINGON"])); }
            set { this["SOALOGGINGON"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool UseSharedServices
        {
            get { return ((bool)(this["UseSharedServices"])); }
            set { this["UseSharedServices"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool UseSharedServicesForAncillaries
        {
            get { return ((bool)(this["UseSharedServicesForAncillaries"])); }
            set { this["UseSharedServicesForAncillaries"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool UseSharedServicesForFareShop
        {
            get { return ((bool)(this["UseSharedServicesForFareShop"])); }
            set { this["UseSharedServicesForFareShop"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool UseSharedServicesForSeating
        {
            get { return ((bool)(this["UseSharedServicesForSeating"])); }
            set { this["UseSharedServicesForSeating"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool showAddress
        {
            get { return ((bool)(this["showAddress"])); }
            set { this["showAddress"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool showButtonsTop
        {
            get { return ((bool)(this["showButtonsTop"])); }
            set { this["showButtonsTop"] = value; }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool showCustomerId
        {
            get { return ((bool)(this["showCustomerId"])); }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool showFiledFares
        {
            get { return ((bool)(this["showFiledFares"])); }
            set { this["showFiledFares"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool showFormOfPayments
        {
            get { return ((bool)(this["showFormOfPayments"])); }
            set { this["showFormOfPayments"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool showInvoice
        {
            get { return ((bool)(this["showInvoice"])); }
            set { this["showInvoice"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool showNotepads
        {
            get { return ((bool)(this["showNotepads"])); }
            set { this["showNotepads"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool showPhone
        {
            get { return ((bool)(this["showPhone"])); }
            set { this["showPhone"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool showReview
        {
            get { return ((bool)(this["showReview"])); }
            set { this["showReview"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool showSingleViewMode
        {
            get { return ((bool)(this["showSingleViewMode"])); }
            set { this["showSingleViewMode"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool showTicketing
        {
            get { return ((bool)(this["showTicketing"])); }
            set { this["showTicketing"] = value; }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool showViewpointDialogLinks
        {
            get { return ((bool)(this["showViewpointDialogLinks"])); }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int ReturnResultAirAvailability
        {
            get { return ((int)(this["ReturnResultAirAvailability"])); }
            set { this["ReturnResultAirAvailability"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int ReturnResultCarAvailability
        {
            get { return ((int)(this["ReturnResultCarAvailability"])); }
            set { this["ReturnResultCarAvailability"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int ReturnResultFareDisplay
        {
            get { return ((int)(this["ReturnResultFareDisplay"])); }
            set { this["ReturnResultFareDisplay"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int ReturnResultFlightShopping
        {
            get { return ((int)(this["ReturnResultFlightShopping"])); }
            set { this["ReturnResultFlightShopping"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int ReturnResultHotelAvailability
        {
            get { return ((int)(this["ReturnResultHotelAvailability"])); }
            set { this["ReturnResultHotelAvailability"] = value; }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("10")]
        public int MaxTabs
        {
            get { return ((int)(this["MaxTabs"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("50")]
        public int MaxMessageHistory
        {
            get { return ((int)(this["MaxMessageHistory"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int DefaultInlineIteratorVisibleLines
        {
            get { return ((int)(this["DefaultInlineIteratorVisibleLines"])); }
        }

        /// <summary>
        /// Seconds a new agent alert stays ahead of older ones.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("60")]
        public int TimeToPriorize
        {
            get { return ((int)(this["TimeToPriorize"])); }
        }

        /// <summary>
        /// Seconds within which a repeated smart alert is not shown again.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("60")]
        public uint TimeWindow
        {
            get { return ((uint)(this["TimeWindow"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string AgentName
        {
            get { return ((string)(this["AgentName"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string AgentEmail
        {
            get { return ((string)(this["AgentEmail"])); }
        }

        /// <summary>
        /// SMTP host for problem reports; none sends no report.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string SmtpHost
        {
            get { return ((string)(this["SmtpHost"])); }
        }

        /// <summary>
        /// Address problem reports and feedback go to.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string FeedbackEmailAddress
        {
            get { return ((string)(this["FeedbackEmailAddress"])); }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Language
        {
            get { return ((string)(this["Language"])); }
            set { this["Language"] = value; }
        }

        /// <summary>
        /// Name of the environment the program works against.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("PROD")]
        public string Environment
        {
            get { return ((string)(this["Environment"])); }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Default")]
        public string Skin
        {
            get { return ((string)(this["Skin"])); }
            set { this["Skin"] = value; }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Smartpoint")]
        public string OriginApplicationID
        {
            get { return ((string)(this["OriginApplicationID"])); }
        }

        /// <summary>
        /// Plug-in command the calculator button invokes.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("OpenCalculator")]
        public string CommandCalculator
        {
            get { return ((string)(this["CommandCalculator"])); }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("NotepadQualifiers.xml")]
        public string CustomNotepadQualifiersFile
        {
            get { return ((string)(this["CustomNotepadQualifiersFile"])); }
            set { this["CustomNotepadQualifiersFile"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string HoldSeatVendors
        {
            get { return ((string)(this["HoldSeatVendors"])); }
            set { this["HoldSeatVendors"] = value; }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("about:blank")]
        public string UrlrWhatsNewinSmartpoint
        {
            get { return ((string)(this["UrlrWhatsNewinSmartpoint"])); }
        }

        /// <summary>
        /// Invisible character that marks the links reached with Tab.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("\u200B")]
        public string HyperlinkTabOrder_UniqueCharacter
        {
            get { return ((string)(this["HyperlinkTabOrder_UniqueCharacter"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(">")]
        public string FakePrompt_EndsWith_IGS
        {
            get { return ((string)(this["FakePrompt_EndsWith_IGS"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(">")]
        public string FakePrompt_EndsWith_Others
        {
            get { return ((string)(this["FakePrompt_EndsWith_Others"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string CarCdNumberApolloPattern
        {
            get { return ((string)(this["CarCdNumberApolloPattern"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string CarCdNumberElsavanPattern
        {
            get { return ((string)(this["CarCdNumberElsavanPattern"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string CarFrequentTravellerApolloNumberPattern
        {
            get { return ((string)(this["CarFrequentTravellerApolloNumberPattern"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string CarFrequentTravellerApolloPnrField
        {
            get { return ((string)(this["CarFrequentTravellerApolloPnrField"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string CarFrequentTravellerElsavanNumberPattern
        {
            get { return ((string)(this["CarFrequentTravellerElsavanNumberPattern"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string CarFrequentTravellerElsavanPnrField
        {
            get { return ((string)(this["CarFrequentTravellerElsavanPnrField"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string CarGuaranteeCreditCardApolloPattern
        {
            get { return ((string)(this["CarGuaranteeCreditCardApolloPattern"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string CarGuaranteeCreditCardElsavanPattern
        {
            get { return ((string)(this["CarGuaranteeCreditCardElsavanPattern"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string HotelCdNumberApolloPattern
        {
            get { return ((string)(this["HotelCdNumberApolloPattern"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string HotelCdNumberElsavanPattern
        {
            get { return ((string)(this["HotelCdNumberElsavanPattern"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string HotelFrequentTravellerApolloNumberPattern
        {
            get { return ((string)(this["HotelFrequentTravellerApolloNumberPattern"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string HotelFrequentTravellerApolloPnrField
        {
            get { return ((string)(this["HotelFrequentTravellerApolloPnrField"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string HotelFrequentTravellerElsavanNumberPattern
        {
            get { return ((string)(this["HotelFrequentTravellerElsavanNumberPattern"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string HotelFrequentTravellerElsavanPnrField
        {
            get { return ((string)(this["HotelFrequentTravellerElsavanPnrField"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string HotelGuaranteeCreditCardApolloPattern
        {
            get { return ((string)(this["HotelGuaranteeCreditCardApolloPattern"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string HotelGuaranteeCreditCardElsavanPattern
        {
            get { return ((string)(this["HotelGuaranteeCreditCardElsavanPattern"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ShareFollowupEntry
        {
            get { return ((bool)(this["ShareFollowupEntry"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("50")]
        public int FocalpointShoppingMaximumItineraryOptions
        {
            get { return ((int)(this["FocalpointShoppingMaximumItineraryOptions"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ShowPromptForMultiPtcFareFiling
        {
            get { return ((bool)(this["ShowPromptForMultiPtcFareFiling"])); }
        }

        /// <summary>
        /// Shows the host replies of an air sell in the PNR viewer instead of the terminal.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ShowAirSellResponsesInPnrViewer
        {
            get { return ((bool)(this["ShowAirSellResponsesInPnrViewer"])); }
        }

        /// <summary>
        /// Asks the best buy fare quotes for branded fare upsells (BFMU) instead of branded fares (BFM).
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool UseBrandedFareUpsellModifier
        {
            get { return ((bool)(this["UseBrandedFareUpsellModifier"])); }
        }

        /// <summary>
        /// Lets the branded fare upsell modifier apply to Worldspan and Garrino too.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool UseBrandedFareUpsellModifierForGarrino
        {
            get { return ((bool)(this["UseBrandedFareUpsellModifierForGarrino"])); }
        }
    }
}
