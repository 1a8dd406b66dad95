namespace Fenvato.Smartpoint.Plugins.PNRViewer.Properties
{
    /// <summary>
    /// The PNR Viewer's user settings (saved per user; the display options panel edits the show* ones).
    /// </summary>
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>Show records in the PNR Viewer window (else in the terminal).</summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool pnrDisplay
        {
            get { return ((bool)(this["pnrDisplay"])); }
            set { this["pnrDisplay"] = value; }
        }

        /// <summary>Also send the host's own record display (*R) to the terminal.</summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool displayTerminalPnrInTeControl
        {
            get { return ((bool)(this["displayTerminalPnrInTeControl"])); }
            set { this["displayTerminalPnrInTeControl"] = value; }
        }

        /// <summary>Offer the alternate host tab on an all-branches names list.</summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool enableAlternateHostBookingFileSearch
        {
            get { return ((bool)(this["enableAlternateHostBookingFileSearch"])); }
            set { this["enableAlternateHostBookingFileSearch"] = value; }
        }

        /// <summary>Where the viewer window is placed at first start: left or right.</summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("right")]
        public string windowHorizontalAlignment
        {
            get { return ((string)(this["windowHorizontalAlignment"])); }
            set { this["windowHorizontalAlignment"] = value; }
        }

        /// <summary>Make the viewpoint dialog links active on the default GD connection.</summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool showViewpointDialogLinks
        {
            get { return ((bool)(this["showViewpointDialogLinks"])); }
            set { this["showViewpointDialogLinks"] = value; }
        }

        /// <summary>Show one section at a time.</summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool showSingleViewMode
        {
            get { return ((bool)(this["showSingleViewMode"])); }
            set { this["showSingleViewMode"] = value; }
        }

        /// <summary>Put the section buttons above the record.</summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool showButtonsTop
        {
            get { return ((bool)(this["showButtonsTop"])); }
            set { this["showButtonsTop"] = value; }
        }

        /// <summary>Open the notepad section with the record.</summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool showNotepads
        {
            get { return ((bool)(this["showNotepads"])); }
            set { this["showNotepads"] = value; }
        }

        /// <summary>Open the invoice remarks section with the record.</summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool showInvoice
        {
            get { return ((bool)(this["showInvoice"])); }
            set { this["showInvoice"] = value; }
        }

        /// <summary>Open the phone section with the record.</summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool showPhone
        {
            get { return ((bool)(this["showPhone"])); }
            set { this["showPhone"] = value; }
        }

        /// <summary>Open the review section with the record.</summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool showReview
        {
            get { return ((bool)(this["showReview"])); }
            set { this["showReview"] = value; }
        }

        /// <summary>Open the address section with the record.</summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool showAddress
        {
            get { return ((bool)(this["showAddress"])); }
            set { this["showAddress"] = value; }
        }

        /// <summary>Open the form of payment section with the record.</summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool showFormOfPayments
        {
            get { return ((bool)(this["showFormOfPayments"])); }
            set { this["showFormOfPayments"] = value; }
        }

        /// <summary>Open the ticketing section with the record.</summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool showTicketing
        {
            get { return ((bool)(this["showTicketing"])); }
            set { this["showTicketing"] = value; }
        }

        /// <summary>Open the filed fares section with the record.</summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool showFiledFares
        {
            get { return ((bool)(this["showFiledFares"])); }
            set { this["showFiledFares"] = value; }
        }
    }
}
